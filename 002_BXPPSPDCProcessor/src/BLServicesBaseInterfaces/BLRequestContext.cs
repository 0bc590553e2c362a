namespace BLServicesBaseInterfaces
{
    /// <summary>The context of a business-layer call: the company database it is for.</summary>
    public class BLRequestContext
    {
        public string AuthenticationContext { get; set; }
    }
}
