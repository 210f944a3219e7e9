/*
 * Holds the e-mail address entered for error reporting and supplies WPF validation for it through
 * IDataErrorInfo.
 */
using System.ComponentModel;
using HibernatingRhinos.Profiler.Client.Model;


namespace HibernatingRhinos.Profiler.Client.Host.ErrorReporting
{
    public class ReportingUserInfoModel : IDataErrorInfo	
    {
        private string email;

        public ReportingUserInfoModel()
        {
            Email = string.Empty;
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string this[string name]
        {
            get
            {
                string result = null;
                // Only the Email column is checked. The message is returned when
                // ModelValidator.EmailValidator yields true for the stored value, and a null
                // result means no error.
                if (name == "Email" && ModelValidator.EmailValidator(email))
                {
                    result = "E-mail address is not valid.";
                }

                return result;
            }
        }

        public string Error
        {
            // The indexer has no rule for an empty name, so the object-level Error is always null.
            get { return this[string.Empty]; }
        }
    }
}
