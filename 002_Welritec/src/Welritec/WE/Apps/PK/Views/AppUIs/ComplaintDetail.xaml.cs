/*
 * Shows a page whose list control displays three fixed sample items, built in the constructor and
 * bound once as the list's source.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintDetail : ContentPage
    {
        public IEnumerable<Item> Items { get; set; }

        public ComplaintDetail()
        {
            // Must run first, since it creates CollectionList from the XAML before the binding
            // below uses it.
            InitializeComponent();
            Items = new List<Item>
            {
                new Item
                {
                    Name = "first", Remarks = "first item"
                },
                new Item
                {
                    Name = "second", Remarks = "second item"
                },
                new Item
                {
                    Name = "third", Remarks = "third item"
                }
            };

            // Later changes to Items won't reach the list, since neither the property nor List
            // raises change notifications.
            CollectionList.ItemsSource = Items;
        }
    }
}
