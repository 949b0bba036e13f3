/*
 * Takes a latitude and longitude for one customer and stores them as a new CustomerToMap row; Save
 * always inserts.
 */
using JalnovoAccData;
using JalnovoAccModel;

namespace JalnovoAccWin
{
    /// <summary>Entry of a place of a customer on the map (dbo.CustomerToMap): its latitude and longitude.</summary>
    public class FormMap : DORSANEX.CommonLibrary.FormRecordEdit
    {
        readonly CustomerToMapModel place;

        public FormMap(TblCustomerModel Customer, FormMode Mode) : this(new CustomerToMapModel { GCustomerID = Customer.GCustomerID, CustName = Customer.CustName }) { }

        FormMap(CustomerToMapModel Place) : base("موقعیت " + Place.CustName, Place, false, "تایید", "Lat", "عرض جغرافیایی", "Lng", "طول جغرافیایی")
        {
            place = Place;
        }

        protected override void Save()
        {
            // The results are discarded: these parses only make Save throw, before anything is
            // inserted, on text that is not a number in the current culture.
            double.Parse(place.Lat);
            double.Parse(place.Lng);
            CustomerToMapDAL.Insert(place);
        }
    }
}
