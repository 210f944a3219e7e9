/*
 * View model for one row of a statement diff, wrapping an IStatementModel with its DiffStatus and
 * a placeholder flag. Removed rows draw red with a strikethrough, added rows blue and all others
 * black. Placeholder rows still supply their text but draw it transparent, cannot be selected and
 * never count as multiline.
 */
using System.Windows;
using System.Windows.Media;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using HibernatingRhinos.Profiler.Client.Services;


namespace HibernatingRhinos.Profiler.Client.Model
{
    public class DiffStatement : PropertyChangedBase
    {
        private readonly IStatementModel _model;
        private readonly DiffStatus _status;
        private readonly bool _isPlaceholder;
        private bool _isSelected;

        public DiffStatement(IStatementModel model, DiffStatus status, bool isPlaceholder)
        {
            _model = model;
            _status = status;
            _isPlaceholder = isPlaceholder;
        }

        public bool ShowAsMultiline
        {
            // True when the short text holds a line feed, for example a statement that spans two
            // lines; placeholders always report false.
            get { return _isPlaceholder == false && _model.ShortText.Contains("\n"); }
        }

        public TextDecorationCollection Decorations
        {
            get
            {
                if (_isPlaceholder == false &&
                    _status == DiffStatus.Removed)
                    return TextDecorations.Strikethrough;

                return null;
            }
        }

        public Brush Foreground
        {
            get
            {
                // The placeholder check comes first, so a placeholder marked Removed or Added
                // still gets no colour.
                if (_isPlaceholder)
                    return Brushes.Transparent;

                if (_status == DiffStatus.Removed)
                    return Brushes.Red;

                if (_status == DiffStatus.Added)
                    return Brushes.Blue;

                return Brushes.Black;
            }
        }

        public bool CanSelect
        {
            get { return _isPlaceholder == false; }
        }

        public string ShortText
        {
            get { return _model.ShortText; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // The setter raises the notification every time, even when the value is unchanged.
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange("IsSelected");
            }
        }

        public string Text
        {
            get { return _model.Text; }
        }
    }
}
