namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram {
    using System;
    using System.ComponentModel;
    
    /// <summary>Handles the completion of an asynchronous StoreRecords call.</summary>
    public delegate void StoreRecordsCompletedEventHandler(object sender, StoreRecordsCompletedEventArgs e);
    
    /// <summary>The result of an asynchronous StoreRecords call.</summary>
    public partial class StoreRecordsCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoreRecordsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>Handles the completion of an asynchronous TestUploadFile call.</summary>
    public delegate void TestUploadFileCompletedEventHandler(object sender, TestUploadFileCompletedEventArgs e);
    
    /// <summary>The result of an asynchronous TestUploadFile call.</summary>
    public partial class TestUploadFileCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TestUploadFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
