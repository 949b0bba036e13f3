using System;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The goods sent to a contractor; SendKalaToPymankar is the chosen sending.</summary>
    public class FormSendKalaToPymankarMain : FormLookup
    {
        /// <summary>The chosen sending with its lines (the receipt takes its materials from them).</summary>
        public SendKalaToPymankarModel SendKalaToPymankar
        {
            get
            {
                var s = (SendKalaToPymankarModel)Selected;
                if (s != null && s.LstSendKalaToPymankarDetail.Count == 0) s.LstSendKalaToPymankarDetail = SendKalaToPymankarDetailDAL.SelectByGSendKalaToPymankarID(s.GSendKalaToPymankarID);
                return s;
            }
        }

        public FormSendKalaToPymankarMain(Guid GPymankarID) : base("ارسال کالا به پیمانکار")
        {
            Load += (s, e) => Show(SendKalaToPymankarDAL.SelectAllByPymankar(GPymankarID),
                "SendKalaToPymankarNo", "شماره", "SendKalaToPymankarDate", "تاریخ", "PersonName", "پیمانکار", "AtfNo", "عطف");
        }
    }
}
