/*
 * Three address display choices, implicitly numbered 0 to 2.
 */
namespace Ixtario
{
    public enum enumViewIpDns
    {
        IP,
        DNS,
        IPandDNS,
    }
}
