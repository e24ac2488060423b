namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TrackingWebServiceSoap12", Namespace="http://tracking.example/")]
    public class TrackingWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback StoreRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestUploadFileOperationCompleted;
        
        /// <remarks/>
        public event StoreRecordsCompletedEventHandler StoreRecordsCompleted;
        
        /// <remarks/>
        public event TestUploadFileCompletedEventHandler TestUploadFileCompleted;

        /// <remarks/>
        public TrackingWebService() {
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            Url = "http://tracking.example/Tracking/TrackingWebService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tracking.example/StoreRecords", RequestNamespace="http://tracking.example/", ResponseNamespace="http://tracking.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StoreRecords([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] trackingFileRecords) {
            JaldeMex.CustomerSoftware.PACE.CSProxyManagement.ProxyManager.GetDefaultStrategy();
            object[] results = this.Invoke("StoreRecords", new object[] {
                        trackingFileRecords});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStoreRecords(byte[] trackingFileRecords, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoreRecords", new object[] {
                        trackingFileRecords}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndStoreRecords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void StoreRecordsAsync(byte[] trackingFileRecords) {
            this.StoreRecordsAsync(trackingFileRecords, null);
        }
        
        /// <remarks/>
        public void StoreRecordsAsync(byte[] trackingFileRecords, object userState) {
            if ((this.StoreRecordsOperationCompleted == null)) {
                this.StoreRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreRecordsOperationCompleted);
            }
            this.InvokeAsync("StoreRecords", new object[] {
                        trackingFileRecords}, this.StoreRecordsOperationCompleted, userState);
        }
        
        private void OnStoreRecordsOperationCompleted(object arg) {
            if ((this.StoreRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreRecordsCompleted(this, new StoreRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tracking.example/TestUploadFile", RequestNamespace="http://tracking.example/", ResponseNamespace="http://tracking.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool TestUploadFile([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file) {
            object[] results = this.Invoke("TestUploadFile", new object[] {
                        file});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTestUploadFile(byte[] file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestUploadFile", new object[] {
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndTestUploadFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void TestUploadFileAsync(byte[] file) {
            this.TestUploadFileAsync(file, null);
        }
        
        /// <remarks/>
        public void TestUploadFileAsync(byte[] file, object userState) {
            if ((this.TestUploadFileOperationCompleted == null)) {
                this.TestUploadFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTestUploadFileOperationCompleted);
            }
            this.InvokeAsync("TestUploadFile", new object[] {
                        file}, this.TestUploadFileOperationCompleted, userState);
        }
        
        private void OnTestUploadFileOperationCompleted(object arg) {
            if ((this.TestUploadFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TestUploadFileCompleted(this, new TestUploadFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState){
            base.CancelAsync(userState);
        }
    }
}
