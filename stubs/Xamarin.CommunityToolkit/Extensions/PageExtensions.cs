// Stands in for Xamarin.CommunityToolkit's DisplayToastAsync: the toast is one console line, and
// the task ends when the toast's time is up.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class PageExtensions
    {
        public static Task DisplayToastAsync(this Page page, string message, int durationMilliseconds)
        {
            Console.WriteLine("[toast] " + message);
            return Task.Delay(durationMilliseconds);
        }
    }
}
