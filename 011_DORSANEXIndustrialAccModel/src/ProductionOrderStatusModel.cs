/*
 * Pairs a byte status code with its display name, both plainly stored. The code matches the byte
 * ProductionOrderStatusCode held by ProductionOrderDetailModel.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class ProductionOrderStatusModel
    {
        private byte _ProductionOrderStatusCode;
        private string _ProductionOrderStatusName;
        public ProductionOrderStatusModel()
        {

        }

        public byte ProductionOrderStatusCode
        {
            get { return _ProductionOrderStatusCode; }
            set { _ProductionOrderStatusCode = value; }
        }

        public string ProductionOrderStatusName
        {
            get { return _ProductionOrderStatusName; }
            set { _ProductionOrderStatusName = value; }
        }
    }
}
