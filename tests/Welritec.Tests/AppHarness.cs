using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Welritec.Stubs.Phone;
using Welritec.Stubs.Server;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.PK;
using Welritec.WE.Common.Features.Account.DTOs;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>
    /// Every test runs in this one collection, one at a time: they share the server's port
    /// (the app's BASE_ADDRESS), the phone's UI thread and the app's static settings.
    /// </summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection
    {
    }

    /// <summary>
    /// The stand-in server on loopback with a fresh store from its seed, and the phone's platform
    /// part with its data folder; the app itself is started by the test, as the phone starts it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        public const string CompleteUser = "03001234567";
        public const string NewUser = "03451234567";

        protected readonly WebApplication Server;
        protected readonly Store Store;

        protected AppTest()
        {
            Phone.Start(Path.Combine(Path.GetTempPath(), "welritec-tests-" + Environment.ProcessId));
            Phone.Answers.Clear();
            // A dialog an earlier test left open would take this test's input: close it, as back does.
            while (Xamarin.Forms.Application.Current != null && Phone.Show().Contains("\n** "))
                Phone.Command("back");
            Server = ServerApp.Create();
            Server.StartAsync().GetAwaiter().GetResult();
            Store = Server.Services.GetRequiredService<Store>();
        }

        /// <summary>Signs in through the app's own account service, as Signin does, without the pages.</summary>
        protected void SignIn(string phone)
        {
            var account = new AccountService();
            Phone.Run(async () =>
            {
                Settings.AuthenticationToken = null;
                await account.GenerateSigninPinCode(phone);
                var response = await account.Signin(new SigninDto { PhoneNo = phone, PinCode = Store.Pins[phone], STS = 1 });
                Settings.AuthenticationToken = response.Token;
                Settings.UserName = response.UserName;
                var status = await account.GetProfileStatus();
                Settings.IsProfileCreated = status.IsProfileCreated;
                Settings.HasProfilePic = status.HasProfilePic;
            });
        }

        protected static void SignOut()
        {
            Phone.Run(() => { Settings.AuthenticationToken = null; });
        }

        /// <summary>Starts the app on the phone and returns its first screen.</summary>
        protected static string Launch()
        {
            Phone.Launch(() => new App());
            return Phone.Show();
        }

        protected static string Screen => Phone.Show();

        /// <summary>Waits up to 20 s for work off the UI thread (sync, profile load) to make the condition true.</summary>
        protected static bool WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.UtcNow > until)
                    return false;
                System.Threading.Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>The number the phone shows in front of the first element whose line holds the text.</summary>
        protected static int Element(string text)
        {
            var line = Phone.Show().Split('\n').First(l => l.StartsWith("[") && l.Contains(text));
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }

        public virtual void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)Server).Dispose();
        }
    }
}
