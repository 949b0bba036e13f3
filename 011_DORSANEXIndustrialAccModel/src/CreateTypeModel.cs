/*
 * Holds a byte code and a title as a settable pair, with no checks on either value.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class CreateTypeModel
    {
        private byte _CreateTypeCode;
        private string _CreateTypeTitle;
        public CreateTypeModel() { }

        /// <summary>
        /// Being a byte, the code only holds values from 0 to 255.
        /// </summary>
        public byte CreateTypeCode { get =>_CreateTypeCode; set => _CreateTypeCode = value; }
        public string CreateTypeTitle { get =>_CreateTypeTitle; set => _CreateTypeTitle = value; }
    }
}
