// Stand-in for the Android head (placeholder until the phone lands).
namespace Welritec.Stubs.Phone
{
    public static class Program
    {
        public static void Main(string[] args) { }
    }
}
