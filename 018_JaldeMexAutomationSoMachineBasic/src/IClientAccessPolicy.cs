using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Serves cross-domain policy files at fixed root paths so browser plug-in clients may call the
    /// service.
    /// </summary>
    [ServiceContract]
    public interface IClientAccessPolicy
    {
        /// <summary>
        /// Get SL silverlight access policy
        /// </summary>
        /// <returns>SL silverlight access policy text</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/clientaccesspolicy.xml")]
        Stream GetClientAccessPolicy();

        /// <summary>
        /// Get Flash access policy
        /// </summary>
        /// <returns>Flash access policy text</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/crossdomain.xml")]
        Stream GetFlashPolicy();
    }
}
