namespace TorrentRover.Services {

    public partial class GetRegexesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// results[0] holds the call's return value. The array is stored as passed, not copied.
        /// </summary>
        private object[] results;

        public GetRegexesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Throws before results is read: Error wrapped in a TargetInvocationException, or
                // InvalidOperationException when Cancelled. Results may hold nothing in either
                // case.
                base.RaiseExceptionIfNecessary();
                // A null slot yields null; a slot that is not a string throws
                // InvalidCastException.
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class GetIHRegexesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetIHRegexesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Same order as GetRegexesCompletedEventArgs: raise first, then read.
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class AppStartupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AppStartupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Same order as GetRegexesCompletedEventArgs: raise first, then read.
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class DownloadCheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DownloadCheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Same order as GetRegexesCompletedEventArgs: raise first, then read.
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class GetPaymentOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetPaymentOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Same order as GetRegexesCompletedEventArgs: raise first, then read.
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class EmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                // Unboxing to bool throws on a null slot, unlike the string results, which give
                // null.
                return ((bool)(this.results[0]));
            }
        }
    }

    public partial class Email2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public Email2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                // Same as EmailCompletedEventArgs: a null slot throws when unboxed.
                return ((bool)(this.results[0]));
            }
        }
    }
}
