namespace TorrentRover.Services {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AuthenticateClient : System.ServiceModel.ClientBase<IAuthenticate>, IAuthenticate {

        private BeginOperationDelegate onBeginGetRegexesDelegate;

        private EndOperationDelegate onEndGetRegexesDelegate;

        private System.Threading.SendOrPostCallback onGetRegexesCompletedDelegate;

        private BeginOperationDelegate onBeginGetIHRegexesDelegate;

        private EndOperationDelegate onEndGetIHRegexesDelegate;

        private System.Threading.SendOrPostCallback onGetIHRegexesCompletedDelegate;

        private BeginOperationDelegate onBeginAppStartupDelegate;

        private EndOperationDelegate onEndAppStartupDelegate;

        private System.Threading.SendOrPostCallback onAppStartupCompletedDelegate;

        private BeginOperationDelegate onBeginDownloadCheckDelegate;

        private EndOperationDelegate onEndDownloadCheckDelegate;

        private System.Threading.SendOrPostCallback onDownloadCheckCompletedDelegate;

        private BeginOperationDelegate onBeginGetPaymentOptionsDelegate;

        private EndOperationDelegate onEndGetPaymentOptionsDelegate;

        private System.Threading.SendOrPostCallback onGetPaymentOptionsCompletedDelegate;

        private BeginOperationDelegate onBeginEmailDelegate;

        private EndOperationDelegate onEndEmailDelegate;

        private System.Threading.SendOrPostCallback onEmailCompletedDelegate;

        private BeginOperationDelegate onBeginEmail2Delegate;

        private EndOperationDelegate onEndEmail2Delegate;

        private System.Threading.SendOrPostCallback onEmail2CompletedDelegate;

        public AuthenticateClient() {
        }

        public AuthenticateClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public AuthenticateClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AuthenticateClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AuthenticateClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<GetRegexesCompletedEventArgs> GetRegexesCompleted;

        public event System.EventHandler<GetIHRegexesCompletedEventArgs> GetIHRegexesCompleted;

        public event System.EventHandler<AppStartupCompletedEventArgs> AppStartupCompleted;

        public event System.EventHandler<DownloadCheckCompletedEventArgs> DownloadCheckCompleted;

        public event System.EventHandler<GetPaymentOptionsCompletedEventArgs> GetPaymentOptionsCompleted;

        public event System.EventHandler<EmailCompletedEventArgs> EmailCompleted;

        public event System.EventHandler<Email2CompletedEventArgs> Email2Completed;

        public string GetRegexes() {
            return base.Channel.GetRegexes();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRegexes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegexes(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetRegexes(System.IAsyncResult result) {
            return base.Channel.EndGetRegexes(result);
        }

        private System.IAsyncResult OnBeginGetRegexes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetRegexes(callback, asyncState);
        }

        private object[] OnEndGetRegexes(System.IAsyncResult result) {
            string retVal = this.EndGetRegexes(result);
            return new object[] {
                    retVal};
        }

        private void OnGetRegexesCompleted(object state) {
            if ((this.GetRegexesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegexesCompleted(this, new GetRegexesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRegexesAsync() {
            this.GetRegexesAsync(null);
        }

        public void GetRegexesAsync(object userState) {
            if ((this.onBeginGetRegexesDelegate == null)) {
                this.onBeginGetRegexesDelegate = new BeginOperationDelegate(this.OnBeginGetRegexes);
            }
            if ((this.onEndGetRegexesDelegate == null)) {
                this.onEndGetRegexesDelegate = new EndOperationDelegate(this.OnEndGetRegexes);
            }
            if ((this.onGetRegexesCompletedDelegate == null)) {
                this.onGetRegexesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegexesCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegexesDelegate, null, this.onEndGetRegexesDelegate, this.onGetRegexesCompletedDelegate, userState);
        }

        public string GetIHRegexes() {
            return base.Channel.GetIHRegexes();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIHRegexes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIHRegexes(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetIHRegexes(System.IAsyncResult result) {
            return base.Channel.EndGetIHRegexes(result);
        }

        private System.IAsyncResult OnBeginGetIHRegexes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetIHRegexes(callback, asyncState);
        }

        private object[] OnEndGetIHRegexes(System.IAsyncResult result) {
            string retVal = this.EndGetIHRegexes(result);
            return new object[] {
                    retVal};
        }

        private void OnGetIHRegexesCompleted(object state) {
            if ((this.GetIHRegexesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetIHRegexesCompleted(this, new GetIHRegexesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetIHRegexesAsync() {
            this.GetIHRegexesAsync(null);
        }

        public void GetIHRegexesAsync(object userState) {
            if ((this.onBeginGetIHRegexesDelegate == null)) {
                this.onBeginGetIHRegexesDelegate = new BeginOperationDelegate(this.OnBeginGetIHRegexes);
            }
            if ((this.onEndGetIHRegexesDelegate == null)) {
                this.onEndGetIHRegexesDelegate = new EndOperationDelegate(this.OnEndGetIHRegexes);
            }
            if ((this.onGetIHRegexesCompletedDelegate == null)) {
                this.onGetIHRegexesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIHRegexesCompleted);
            }
            base.InvokeAsync(this.onBeginGetIHRegexesDelegate, null, this.onEndGetIHRegexesDelegate, this.onGetIHRegexesCompletedDelegate, userState);
        }

        public string AppStartup(string token) {
            return base.Channel.AppStartup(token);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAppStartup(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAppStartup(token, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAppStartup(System.IAsyncResult result) {
            return base.Channel.EndAppStartup(result);
        }

        private System.IAsyncResult OnBeginAppStartup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginAppStartup(token, callback, asyncState);
        }

        private object[] OnEndAppStartup(System.IAsyncResult result) {
            string retVal = this.EndAppStartup(result);
            return new object[] {
                    retVal};
        }

        private void OnAppStartupCompleted(object state) {
            if ((this.AppStartupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AppStartupCompleted(this, new AppStartupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AppStartupAsync(string token) {
            this.AppStartupAsync(token, null);
        }

        public void AppStartupAsync(string token, object userState) {
            if ((this.onBeginAppStartupDelegate == null)) {
                this.onBeginAppStartupDelegate = new BeginOperationDelegate(this.OnBeginAppStartup);
            }
            if ((this.onEndAppStartupDelegate == null)) {
                this.onEndAppStartupDelegate = new EndOperationDelegate(this.OnEndAppStartup);
            }
            if ((this.onAppStartupCompletedDelegate == null)) {
                this.onAppStartupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAppStartupCompleted);
            }
            base.InvokeAsync(this.onBeginAppStartupDelegate, new object[] {
                        token}, this.onEndAppStartupDelegate, this.onAppStartupCompletedDelegate, userState);
        }

        public string DownloadCheck(string token) {
            return base.Channel.DownloadCheck(token);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadCheck(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadCheck(token, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndDownloadCheck(System.IAsyncResult result) {
            return base.Channel.EndDownloadCheck(result);
        }

        private System.IAsyncResult OnBeginDownloadCheck(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginDownloadCheck(token, callback, asyncState);
        }

        private object[] OnEndDownloadCheck(System.IAsyncResult result) {
            string retVal = this.EndDownloadCheck(result);
            return new object[] {
                    retVal};
        }

        private void OnDownloadCheckCompleted(object state) {
            if ((this.DownloadCheckCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadCheckCompleted(this, new DownloadCheckCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DownloadCheckAsync(string token) {
            this.DownloadCheckAsync(token, null);
        }

        public void DownloadCheckAsync(string token, object userState) {
            if ((this.onBeginDownloadCheckDelegate == null)) {
                this.onBeginDownloadCheckDelegate = new BeginOperationDelegate(this.OnBeginDownloadCheck);
            }
            if ((this.onEndDownloadCheckDelegate == null)) {
                this.onEndDownloadCheckDelegate = new EndOperationDelegate(this.OnEndDownloadCheck);
            }
            if ((this.onDownloadCheckCompletedDelegate == null)) {
                this.onDownloadCheckCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadCheckCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadCheckDelegate, new object[] {
                        token}, this.onEndDownloadCheckDelegate, this.onDownloadCheckCompletedDelegate, userState);
        }

        public string GetPaymentOptions() {
            return base.Channel.GetPaymentOptions();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPaymentOptions(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPaymentOptions(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetPaymentOptions(System.IAsyncResult result) {
            return base.Channel.EndGetPaymentOptions(result);
        }

        private System.IAsyncResult OnBeginGetPaymentOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetPaymentOptions(callback, asyncState);
        }

        private object[] OnEndGetPaymentOptions(System.IAsyncResult result) {
            string retVal = this.EndGetPaymentOptions(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPaymentOptionsCompleted(object state) {
            if ((this.GetPaymentOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPaymentOptionsCompleted(this, new GetPaymentOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetPaymentOptionsAsync() {
            this.GetPaymentOptionsAsync(null);
        }

        public void GetPaymentOptionsAsync(object userState) {
            if ((this.onBeginGetPaymentOptionsDelegate == null)) {
                this.onBeginGetPaymentOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetPaymentOptions);
            }
            if ((this.onEndGetPaymentOptionsDelegate == null)) {
                this.onEndGetPaymentOptionsDelegate = new EndOperationDelegate(this.OnEndGetPaymentOptions);
            }
            if ((this.onGetPaymentOptionsCompletedDelegate == null)) {
                this.onGetPaymentOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPaymentOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPaymentOptionsDelegate, null, this.onEndGetPaymentOptionsDelegate, this.onGetPaymentOptionsCompletedDelegate, userState);
        }

        public bool Email(string data) {
            return base.Channel.Email(data);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEmail(string data, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEmail(data, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndEmail(System.IAsyncResult result) {
            return base.Channel.EndEmail(result);
        }

        private System.IAsyncResult OnBeginEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string data = ((string)(inValues[0]));
            return this.BeginEmail(data, callback, asyncState);
        }

        private object[] OnEndEmail(System.IAsyncResult result) {
            bool retVal = this.EndEmail(result);
            return new object[] {
                    retVal};
        }

        private void OnEmailCompleted(object state) {
            if ((this.EmailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EmailCompleted(this, new EmailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void EmailAsync(string data) {
            this.EmailAsync(data, null);
        }

        public void EmailAsync(string data, object userState) {
            if ((this.onBeginEmailDelegate == null)) {
                this.onBeginEmailDelegate = new BeginOperationDelegate(this.OnBeginEmail);
            }
            if ((this.onEndEmailDelegate == null)) {
                this.onEndEmailDelegate = new EndOperationDelegate(this.OnEndEmail);
            }
            if ((this.onEmailCompletedDelegate == null)) {
                this.onEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEmailCompleted);
            }
            base.InvokeAsync(this.onBeginEmailDelegate, new object[] {
                        data}, this.onEndEmailDelegate, this.onEmailCompletedDelegate, userState);
        }

        public bool Email2(string data) {
            return base.Channel.Email2(data);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEmail2(string data, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEmail2(data, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndEmail2(System.IAsyncResult result) {
            return base.Channel.EndEmail2(result);
        }

        private System.IAsyncResult OnBeginEmail2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string data = ((string)(inValues[0]));
            return this.BeginEmail2(data, callback, asyncState);
        }

        private object[] OnEndEmail2(System.IAsyncResult result) {
            bool retVal = this.EndEmail2(result);
            return new object[] {
                    retVal};
        }

        private void OnEmail2Completed(object state) {
            if ((this.Email2Completed != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.Email2Completed(this, new Email2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void Email2Async(string data) {
            this.Email2Async(data, null);
        }

        public void Email2Async(string data, object userState) {
            if ((this.onBeginEmail2Delegate == null)) {
                this.onBeginEmail2Delegate = new BeginOperationDelegate(this.OnBeginEmail2);
            }
            if ((this.onEndEmail2Delegate == null)) {
                this.onEndEmail2Delegate = new EndOperationDelegate(this.OnEndEmail2);
            }
            if ((this.onEmail2CompletedDelegate == null)) {
                this.onEmail2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEmail2Completed);
            }
            base.InvokeAsync(this.onBeginEmail2Delegate, new object[] {
                        data}, this.onEndEmail2Delegate, this.onEmail2CompletedDelegate, userState);
        }
    }
}
