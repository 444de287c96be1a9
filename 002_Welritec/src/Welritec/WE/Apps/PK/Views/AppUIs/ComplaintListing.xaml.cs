/*
 * Builds a fixed list of three items and binds it to a collection element declared in the page's
 * XAML, so the page opens showing those entries.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintListing : ContentPage
    {
        public IEnumerable<Item> Items { get; set; }
        public ComplaintListing()
        {
            // This must run first because it creates CollectionList from the XAML; before it the
            // field is null.
            InitializeComponent();
            Items = new List<Item>()
            {
                new Item() { Name = "04", Remarks = "first item" },
                new Item() { Name = "05", Remarks = "second item" },
                new Item() { Name = "06", Remarks = "third item" }
            };
            CollectionList.ItemsSource = Items;
        }
    }
}
