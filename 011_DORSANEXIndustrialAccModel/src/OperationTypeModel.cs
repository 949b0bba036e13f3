/*
 * Lookup pair of a byte OperationTypeCode and its OperationTypeName. It uses the same byte type as
 * FPCDetailModel.OperationTypeCode, so codes fall between 0 and 255.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class OperationTypeModel
    {
        #region Private Fields

        private byte _OperationTypeCode;
        private string _OperationTypeName;
        #endregion

        #region Constructors
        public OperationTypeModel()
        {

        }
        #endregion

        #region Public Properties


        public byte OperationTypeCode
        {
            get => _OperationTypeCode;
            set => _OperationTypeCode = value;
        }

        public string OperationTypeName
        {
            get => _OperationTypeName;
            set => _OperationTypeName = value;
        }
        #endregion
    }
}
