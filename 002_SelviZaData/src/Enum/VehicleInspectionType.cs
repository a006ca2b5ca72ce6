/*
 * Inspection times, where FullPre and EndOfDay share values with Morning and Afternoon.
 */
namespace SelviZa.Data.Enum
{
    public enum VehicleInspectionType
    {
        Morning = 0,
        Afternoon = 1,
        FullPre = Morning,
        EndOfDay = Afternoon,
    }
}
