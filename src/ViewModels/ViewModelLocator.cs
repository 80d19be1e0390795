/*
 * Registers ConnectionViewModel with the MVVM Light container once, in the static constructor, and
 * exposes it as Main for XAML bindings, each read returning the same registered instance.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace IxdaVo.ViewModels
{

    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<ConnectionViewModel>();
        }

        public ConnectionViewModel Main
        { 
            get
            {
                return ServiceLocator.Current.GetInstance<ConnectionViewModel>();
            }
        }

    }
}
