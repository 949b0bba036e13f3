using System;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The goods sent to a contractor; SendKalaToPymankar is the chosen sending.</summary>
    public class FormSendKalaToPymankarMain : FormLookup
    {
        public SendKalaToPymankarModel SendKalaToPymankar { get { return (SendKalaToPymankarModel)Selected; } }

        public FormSendKalaToPymankarMain(Guid GPymankarID) : base("ارسال کالا به پیمانکار")
        {
            Load += (s, e) => Show(SendKalaToPymankarDAL.SelectAllByPymankar(GPymankarID),
                "SendKalaToPymankarNo", "شماره", "SendKalaToPymankarDate", "تاریخ", "PersonName", "پیمانکار", "AtfNo", "عطف");
        }
    }
}
