// Stands in for Acr.UserDialogs' IUserDialogs, with the members the app calls.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Toast(string message);
        void Toast(ToastConfig config);
        Task<PromptResult> PromptAsync(PromptConfig config);
        void ActionSheet(string title, string cancel, string destructive, Action<string> onSelected, params string[] buttons);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }
}
