using Android.Content;
using Javax;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Presentation;

namespace SelviZa.Common.BusinessLayer
{
    public interface IPrintable
    {
        void InitializePrint();
        void Print(object printingForm);
        void CancelPrinting();
        void LoadPrinter(object printingForm);
    }
}
