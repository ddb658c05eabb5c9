namespace TorrentRover.Services {

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Services.IAuthenticate")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAuthenticate {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/GetRegexes", ReplyAction="http://tempuri.org/IAuthenticate/GetRegexesResponse")]
        string GetRegexes();
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/GetRegexes", ReplyAction="http://tempuri.org/IAuthenticate/GetRegexesResponse")]
        System.IAsyncResult BeginGetRegexes(System.AsyncCallback callback, object asyncState);
        string EndGetRegexes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/GetIHRegexes", ReplyAction="http://tempuri.org/IAuthenticate/GetIHRegexesResponse")]
        string GetIHRegexes();
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/GetIHRegexes", ReplyAction="http://tempuri.org/IAuthenticate/GetIHRegexesResponse")]
        System.IAsyncResult BeginGetIHRegexes(System.AsyncCallback callback, object asyncState);
        string EndGetIHRegexes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/AppStartup", ReplyAction="http://tempuri.org/IAuthenticate/AppStartupResponse")]
        string AppStartup(string token);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/AppStartup", ReplyAction="http://tempuri.org/IAuthenticate/AppStartupResponse")]
        System.IAsyncResult BeginAppStartup(string token, System.AsyncCallback callback, object asyncState);
        string EndAppStartup(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/DownloadCheck", ReplyAction="http://tempuri.org/IAuthenticate/DownloadCheckResponse")]
        string DownloadCheck(string token);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/DownloadCheck", ReplyAction="http://tempuri.org/IAuthenticate/DownloadCheckResponse")]
        System.IAsyncResult BeginDownloadCheck(string token, System.AsyncCallback callback, object asyncState);
        string EndDownloadCheck(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/GetPaymentOptions", ReplyAction="http://tempuri.org/IAuthenticate/GetPaymentOptionsResponse")]
        string GetPaymentOptions();
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/GetPaymentOptions", ReplyAction="http://tempuri.org/IAuthenticate/GetPaymentOptionsResponse")]
        System.IAsyncResult BeginGetPaymentOptions(System.AsyncCallback callback, object asyncState);
        string EndGetPaymentOptions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/Email", ReplyAction="http://tempuri.org/IAuthenticate/EmailResponse")]
        bool Email(string data);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/Email", ReplyAction="http://tempuri.org/IAuthenticate/EmailResponse")]
        System.IAsyncResult BeginEmail(string data, System.AsyncCallback callback, object asyncState);
        bool EndEmail(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticate/Email2", ReplyAction="http://tempuri.org/IAuthenticate/Email2Response")]
        bool Email2(string data);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAuthenticate/Email2", ReplyAction="http://tempuri.org/IAuthenticate/Email2Response")]
        System.IAsyncResult BeginEmail2(string data, System.AsyncCallback callback, object asyncState);
        bool EndEmail2(System.IAsyncResult result);
    }
}
