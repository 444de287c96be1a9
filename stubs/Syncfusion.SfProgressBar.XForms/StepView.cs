// Stands in for Syncfusion's StepView and StepStatus (paid, not served here): a plain ContentView
// showing the step's image and its PrimaryText; Status is kept for the page to read.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public enum StepStatus
    {
        NotStarted,
        InProgress,
        Completed
    }

    public class StepView : ContentView
    {
        public static readonly BindableProperty PrimaryTextProperty =
            BindableProperty.Create(nameof(PrimaryText), typeof(string), typeof(StepView), null,
                propertyChanged: (b, o, n) => ((StepView)b).text.Text = (string)n);

        /// <summary>
        /// Setting Status changes nothing on screen here, whereas Syncfusion's step view draws each
        /// step according to its status.
        /// </summary>
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(StepStatus), typeof(StepView), StepStatus.NotStarted);

        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(StepView), null,
                propertyChanged: (b, o, n) => ((StepView)b).image.Source = (ImageSource)n);

        private readonly Image image = new Image();
        private readonly Label text = new Label();

        public StepView()
        {
            Content = new StackLayout { Children = { image, text } };
        }

        public string PrimaryText
        {
            get => (string)GetValue(PrimaryTextProperty);
            set => SetValue(PrimaryTextProperty, value);
        }

        public StepStatus Status
        {
            get => (StepStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }
    }
}
