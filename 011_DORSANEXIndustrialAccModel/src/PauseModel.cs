/*
 * Data holder for a pause entry with Guid and int ids, a code, a title and a byte PauseTypeCode.
 * PauseTypeTitle sits alongside as a separate value.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class PauseModel
    {
        #region Private Fields

        private int _PauseId;

        private String _PauseCode;
        private String _PauseTitle;
        private byte _PauseTypeCode;
        #endregion

        #region Constructors
        public PauseModel()
        {

        }
        #endregion

        #region Public Properties

        public Guid GPauseId { get; set; }

        public int PauseId
        {
            get => _PauseId;
            set => _PauseId = value;
        }

        public String PauseCode
        {
            get => _PauseCode;
            set => _PauseCode = value;
        }

        public String PauseTitle
        {
            get => _PauseTitle;
            set => _PauseTitle = value;
        }

        /// <summary>
        /// Shares the byte type of PauseTypeModel.PauseTypeCode. PauseTypeTitle below is not looked
        /// up from this code and must be set separately.
        /// </summary>
        public byte PauseTypeCode
        {
            get => _PauseTypeCode;
            set => _PauseTypeCode = value;
        }
        #endregion

        public String PauseTypeTitle { get; set; }



    }
}
