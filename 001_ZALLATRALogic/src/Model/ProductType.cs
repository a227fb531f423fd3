/*
 * Five product categories, ranging from cable trays to fasteners.
 */
#nullable enable
namespace ZALLATRA.Logic.Model;

public enum ProductType
{
    CableTray,
    CableTrayAccessories,
    Fitting,
    Mounting,
    Fastener,
}
