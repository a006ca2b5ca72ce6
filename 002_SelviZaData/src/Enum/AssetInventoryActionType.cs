/*
 * Kinds of asset inventory correction, numbered from 0 in declaration order, so reordering them
 * changes their numeric values.
 */
namespace SelviZa.Data.Enum
{
    public enum AssetInventoryActionType
    {
        IncorrectEquipmentRemoval,
        IncorrectEquipmentReplacement,
        AddAssetTag,
        ChangeEquipmentType,
        ChangeEquipmentStyle,
        ChangeEquipmentModel,
        ChangeEquipmentManufacturer,
        MissingEquipmentAdd,
        CustomerOwnedEquipmentAdd,
    }
}
