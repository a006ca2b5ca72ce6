namespace SelviZa.BusinessLayer.Interface
{
    /// <summary>
    /// Data is the base class all Data Objects derive from.
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// ITransactionMultiStop inherits this, so its implementers expose ID too.
        /// </summary>
        long ID { get; set; }
    }
}
