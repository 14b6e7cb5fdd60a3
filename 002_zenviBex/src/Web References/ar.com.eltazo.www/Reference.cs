//------------------------------------------------------------------------------
// Client proxy of the web service webservice_garmevia, in the form wsdl.exe generates.
//------------------------------------------------------------------------------
namespace zenviBex.ar.com.eltazo.www
{
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "webservice_garmeviaSoap", Namespace = "http://tempuri.org/")]
    public partial class webservice_garmevia : SoapHttpClientProtocol
    {
        public webservice_garmevia()
        {
            this.Url = "http://www.eltazo.com.ar/webservice_garmevia.asmx";
        }

        [SoapDocumentMethod("http://tempuri.org/listar_messenger", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet listar_messenger(string usuario, string clave)
        {
            object[] results = this.Invoke("listar_messenger", new object[] { usuario, clave });
            return ((DataSet)(results[0]));
        }
    }
}
