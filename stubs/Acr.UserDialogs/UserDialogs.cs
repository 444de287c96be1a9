// Stands in for Acr.UserDialogs' UserDialogs.Instance. Prompts and action sheets are handed on to
// Xamarin.Forms' own page dialogs on Application.Current.MainPage; toasts and the loading mask
// print one line each to the console.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImpl();
    }

    internal class UserDialogsImpl : IUserDialogs
    {
        public void Toast(string message) => Toast(new ToastConfig(message));

        public void Toast(ToastConfig config) => Console.WriteLine("[toast] " + config.Message);

        public async Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var keyboard = config.InputType == InputType.Number ? Keyboard.Numeric : Keyboard.Default;
            var answer = await Application.Current.MainPage.DisplayPromptAsync(
                null, config.Message, maxLength: config.MaxLength ?? -1, keyboard: keyboard, initialValue: config.Text ?? "");
            return new PromptResult(answer != null, answer);
        }

        public async void ActionSheet(string title, string cancel, string destructive, Action<string> onSelected, params string[] buttons)
        {
            var choice = await Application.Current.MainPage.DisplayActionSheet(title, cancel, destructive, buttons);
            onSelected(choice);
        }

        public void ShowLoading(string title = null, MaskType? maskType = null) =>
            Console.WriteLine(title == null ? "[loading]" : "[loading] " + title);

        public void HideLoading() => Console.WriteLine("[loading done]");
    }
}
