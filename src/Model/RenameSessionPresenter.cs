/*
 * Dialog presenter that edits a session's name. The field starts with the session name passed
 * through Profile.Current.Translate, and RenameSession hands the edited text to
 * SessionModel.RenameByUser.
 */
using System.Windows.Controls;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Views;


namespace HibernatingRhinos.Profiler.Client.Model
{
    public class RenameSessionPresenter:DialogPresenter 
    {
        private readonly SessionModel sessionModel;
        private string sessionName;

        public RenameSessionPresenter(IDialogWindow view,SessionModel sessionModel):base(view)
        {
            this.sessionModel = sessionModel;
            SessionName = Profile.Current.Translate(sessionModel.Name);
        }

        public string SessionName
        {
            get
            {
                return sessionName;
            }
            set
            {
                sessionName = value;
                NotifyOfPropertyChange("SessionName");
            }
        }

        public void RenameSession()
        {
            // A null or empty name leaves the session unchanged; a name made only of spaces is
            // still passed on.
            if (string.IsNullOrEmpty(SessionName))
                return;

            sessionModel.RenameByUser(sessionName);
        }
    }
}
