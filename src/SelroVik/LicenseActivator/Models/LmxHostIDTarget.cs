/*
 * Selects whether LmxClient generates the host ID or uses one loaded from file.
 */
namespace SelroVik.LicenseActivator.Models
{
    public enum LmxHostIDTarget {
        ThisComputer,
        DifferentComputer
    }
}
