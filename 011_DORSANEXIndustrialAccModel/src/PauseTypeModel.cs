/*
 * Lookup pair of a byte PauseTypeCode and its PauseTypeTitle, each held in a private field. Codes
 * range from 0 to 255, and nothing ties a code to its title.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class PauseTypeModel
    {
        #region Private Fields

        byte _PauseTypeCode;
        string _PauseTypeTitle;
        #endregion

        #region Constructors
        public PauseTypeModel()
        {

        }
        #endregion

        #region Public Properties
        public byte PauseTypeCode
        {
            get => _PauseTypeCode;
            set => _PauseTypeCode = value;
        }

        public string PauseTypeTitle
        {
            get => _PauseTypeTitle;
            set => _PauseTypeTitle = value;
        }
        #endregion
    }
}
