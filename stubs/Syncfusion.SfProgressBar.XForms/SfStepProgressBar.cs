// Stands in for Syncfusion's SfStepProgressBar (paid, not served here): a plain horizontal
// StackLayout holding its StepViews.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public class SfStepProgressBar : StackLayout
    {
        public SfStepProgressBar()
        {
            Orientation = StackOrientation.Horizontal;
        }
    }
}
