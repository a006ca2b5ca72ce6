/*
 * Any record identified by a single long ID.
 */
namespace SelviZa.Data.Interface
{
    public interface IData
    {
        long ID { get; set; }
    }
}
