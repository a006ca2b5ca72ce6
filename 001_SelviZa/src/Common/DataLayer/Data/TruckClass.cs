using SelviZa.BusinessLayer.Interface;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Truck class data class.
    /// </summary>
    public class TruckClass : IData
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the default bays.
        /// </summary>
        /// <value>The default bays.</value>
        public int DefaultBays { get; set; }

        /// <summary>
        /// Gets or sets the default capacity.
        /// </summary>
        /// <value>The default capacity.</value>
        public int DefaultCapacity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this truck class is a trailer.
        /// </summary>
        /// <value><c>true</c> if this truck class is a trailer; otherwise, <c>false</c>.</value>
        public bool IsTrailer { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating if this truck class is side loaded with a loading dock.
        /// </summary>
        /// <value><c>true</c> [side load]; otherwise, <c>false</c>.</value>
        public bool SideLoad { get; set; }
          
        /// <summary>
        /// Gets or sets a value indicating if this truck class is rear loaded with a tail lift.
        /// </summary>
        /// <value><c>true</c> if [rear load]; otherwise, <c>false</c>.</value>
        public bool RearLoad { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating if this truck class is rear loaded with a tailist.
        /// </summary>
        /// <value><c>true</c> if [tail lift]; otherwise, <c>false</c>.</value>
        public bool TailLift { get; set; }

        /// <summary>
        /// Gets or sets the useful load.
        /// </summary>
        /// <value>The useful load.</value>
        public int UsefulLoad { get; set; }

        /// <summary>
        /// Gets or sets the empty weight.
        /// </summary>
        /// <value>The empty weight.</value>
        public int EmptyWeight { get; set; }

        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>The gross weight.</value>
        public int GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public int Volume { get; set; }

        /// <summary>
        /// Gets or sets the gallons.
        /// </summary>
        /// <value>The gallons.</value>
        public int Gallons { get; set; }

        /// <summary>
        /// Gets or sets the first required license.
        /// </summary>
        /// <value>The first required license.</value>
        public string RequiredLicense1 { get; set; }

        /// <summary>
        /// Gets or sets the second required license.
        /// </summary>
        /// <value>The second required license.</value>
        public string RequiredLicense2 { get; set; }

        /// <summary>
        /// Gets or sets the third required license.
        /// </summary>
        /// <value>The third required license.</value>
        public string RequiredLicense3 { get; set; }

        /// <summary>
        /// Gets or sets the first compartment product.
        /// </summary>
        /// <value>The first compartment.</value>
        public string CompartmentProduct1 { get; set; }

        /// <summary>
        /// Gets or sets the second compartment product.
        /// </summary>
        /// <value>The second compartment.</value>
        public string CompartmentProduct2 { get; set; }

        /// <summary>
        /// Gets or sets the third compartment product.
        /// </summary>
        /// <value>The third compartment.</value>
        public string CompartmentProduct3 { get; set; }

        /// <summary>
        /// Gets or sets the fourth compartment product.
        /// </summary>
        /// <value>The fourth compartment.</value>
        public string CompartmentProduct4 { get; set; }

        /// <summary>
        /// Gets or sets the fifth compartment product.
        /// </summary>
        /// <value>The fifth compartment.</value>
        public string CompartmentProduct5 { get; set; }

        /// <summary>
        /// Gets or sets the first compartment height.
        /// </summary>
        /// <value>The first compartment height.</value>
        public decimal CompartmentHeight1 { get; set; }

        /// <summary>
        /// Gets or sets the second compartment height.
        /// </summary>
        /// <value>The second compartment height.</value>
        public decimal CompartmentHeight2 { get; set; }

        /// <summary>
        /// Gets or sets the third compartment height.
        /// </summary>
        /// <value>The third compartment height.</value>
        public decimal CompartmentHeight3 { get; set; }

        /// <summary>
        /// Gets or sets the fourth compartment height.
        /// </summary>
        /// <value>The fourth compartment height.</value>
        public decimal CompartmentHeight4 { get; set; }

        /// <summary>
        /// Gets or sets the fifth compartment height.
        /// </summary>
        /// <value>The fifth compartment height.</value>
        public decimal CompartmentHeight5 { get; set; }

        /// <summary>
        /// Gets or sets the morning vehicle inspection list.
        /// </summary>
        /// <value>The morning vehicle inspection list.</value>
        public string MorningVehicleInspectionList { get; set; }

        /// <summary>
        /// Gets or sets the afternoon vehicle inspection list.
        /// </summary>
        /// <value>The vehicle inspection list.</value>
        public string AfternoonVehicleInspectionList { get; set; }

        /// <summary>
        /// Gets or sets the truck assignment.
        /// </summary>
        /// <value>The truck assignment.</value>
        public string DeliveryVehicleAssignment { get; set; } = "";
    }
}
