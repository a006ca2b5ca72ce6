/*
 * SQLite row for a part used on an equipment movement, with quantity and price. It is linked by
 * the movement Guid and optionally to an invoice detail Guid. Two static helpers turn a list of
 * parts into XML text and back with XmlSerializer. Both swallow errors and return an empty string
 * or an empty list instead of throwing.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentPart : Transaction
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionEquipmentMovementGuid { get; set; }

        public int Iteration { get; set; }

        public long EquipmentPartId { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public string PartCode { get; set; }
        public long? BillingProductId { get; set; }
        /// <summary>
        /// Returns the XML for the whole list. Any serialization failure yields an empty string,
        /// which DeserializeList maps back to an empty list.
        /// </summary>
        public static string SerializeList(List<TransactionEquipmentPart> parts)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<TransactionEquipmentPart>));
                StringWriter writer = new StringWriter();
                serializer.Serialize(writer, parts);
                return writer.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static List<TransactionEquipmentPart> DeserializeList(string parts)
        {
            // Null, empty or whitespace input returns a new empty list without building a
            // serializer.
            if (string.IsNullOrWhiteSpace(parts))
            {
                return new List<TransactionEquipmentPart>();
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<TransactionEquipmentPart>));
                StringReader reader = new StringReader(parts);
                return (List<TransactionEquipmentPart>)serializer.Deserialize(reader);
            }
            catch
            {
                return new List<TransactionEquipmentPart>();
            }
        }
        /// <summary>
        /// Defaults to Guid.Empty until the part is tied to an invoice detail line.
        /// </summary>
        public Guid TransactionInvoiceDetailGUID { get; set; } = Guid.Empty;
    }
}
