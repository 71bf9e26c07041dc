using System.Collections.Generic;
using lormevex.TalnoRen.Domain.Models;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    /// <summary>
    /// Row templates of the documents list, in the order written: the first for a policy document,
    /// the second for a document the user uploaded (a DocumentItem, shown with its upload date).
    /// </summary>
    [ContentProperty(nameof(Templates))]
    public class ListViewDataTemplateSelector : DataTemplateSelector
    {
        public IList<DataTemplate> Templates { get; } = new List<DataTemplate>();

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is DocumentItem ? Templates[1] : Templates[0];
        }
    }
}
