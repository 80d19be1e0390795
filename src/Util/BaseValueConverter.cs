/*
 * Markup-extension base whose ProvideValue returns the instance itself, so converters can be
 * written inline in XAML.
 */
using System;
using System.Windows.Markup;

namespace IxdaVo.Util
{
    public abstract class BaseValueConverter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
