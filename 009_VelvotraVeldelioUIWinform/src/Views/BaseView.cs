using System.ComponentModel;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.ViewModels;

namespace Velvotra.Veldelio.UI.Winform.Views
{
    /// <summary>
    /// A view over its DataContext: bindingSource shows the DataContext's DataModel, and follows
    /// it when the view model replaces it.
    /// </summary>
    public class BaseView : UserControl
    {
        protected BindingSource bindingSource = new BindingSource();

        private object dataContext;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataContext
        {
            get
            {
                return dataContext;
            }
            set
            {
                var notifying = dataContext as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged -= OnDataContextPropertyChanged;
                }

                dataContext = value;
                notifying = value as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged += OnDataContextPropertyChanged;
                }

                BindDataModel();
            }
        }

        /// <summary>
        /// Runs the method on the view's thread, waiting for it when called from another thread.
        /// </summary>
        protected void CrossThreadCall(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                Invoke(method);
            }
            else
            {
                method();
            }
        }

        private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DataModel")
            {
                CrossThreadCall(BindDataModel);
            }
        }

        private void BindDataModel()
        {
            var viewModel = dataContext as BaseViewModel;
            bindingSource.DataSource = viewModel == null ? null : viewModel.DataModel;
        }
    }
}
