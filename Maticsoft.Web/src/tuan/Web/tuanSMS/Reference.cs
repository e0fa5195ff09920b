namespace tuan.Web.tuanSMS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendSMSCompletedEventHandler(object sender, SendSMSCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SelectCreditCompletedEventHandler(object sender, SelectCreditCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASSMSUserCompletedEventHandler(object sender, ASSMSUserCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendlogSelectCompletedEventHandler(object sender, SendlogSelectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetHtmlCompletedEventHandler(object sender, GetHtmlCompletedEventArgs e);
    
    /// <remarks>
    /// SMS web-service proxy. Its address comes from appSettings["tuanSMS.parametersOperate"];
    /// without that setting no address is set and no call leaves this machine.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="parametersOperateSoap", Namespace="http://tempuri.org/")]
    public partial class parametersOperate : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public parametersOperate() {
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["tuanSMS.parametersOperate"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class SendSMSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SendSMSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class SelectCreditCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SelectCreditCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class ASSMSUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal ASSMSUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class SendlogSelectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SendlogSelectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class GetHtmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetHtmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
}
