/*
 * Says if a package plan detail is a product or group.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum PackagePlanDetailType
    {
        Product = 0,
        Group = 1,
    }
}
