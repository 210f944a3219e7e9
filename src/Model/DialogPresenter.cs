/*
 * Base presenter for modal dialogs. It owns an IDialogWindow and sets itself as the window's
 * DataContext, so XAML bindings resolve against the presenter. Title is copied onto the window,
 * and ShowDialog, Close and Dispose are passed on to it. Subclasses override ShowDialog to prepare
 * state before the window opens.
 */
using System;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.Client.Views;


namespace HibernatingRhinos.Profiler.Client.Model
{
    public abstract class DialogPresenter : PropertyChangedBase, IDisposable
    {
        private readonly IDialogWindow _view;
        private string _title;

        protected DialogPresenter(IDialogWindow view)
        {
            _view = view;
            _view.DataContext = this;
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                _view.Title = _title;
                NotifyOfPropertyChange("Title");
            }
        }

        public IDialogWindow View
        {
            get
            {
                return _view;
            }
        }

        public virtual bool? ShowDialog()
        {
            return _view.ShowDialog();
        }

        public void Close(bool result)
        {
            _view.Close(result);
        }

        public virtual void Dispose()
        {
            _view.Dispose();
        }
    }
}
