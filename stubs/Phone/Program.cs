// Stand-in for the Android head (003's MainActivity): starts the app on the stand-in phone.
// Usage: dotnet run --project stubs/Phone [-- --data DIR], then commands on stdin.
namespace Welritec.Stubs.Phone
{
    public static class Program
    {
        public static void Main(string[] args) => Phone.RunApp(args, () => new Welritec.WE.Apps.PK.App());
    }
}
