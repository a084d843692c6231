/*
 * Reports the mobile carrier's name, ISO country code and carrier code as strings.
 */
namespace SwrveUnity.Device
{
    public interface ICarrierInfo
    {
        string GetName();
        string GetIsoCountryCode();
        string GetCarrierCode();
    }
}
