/*
 * Base for the WPF commands here: CanExecuteChanged is tied to CommandManager.RequerySuggested, so
 * WPF decides when to re-query, and CanExecute defaults to true.
 */
using System;
using System.Windows.Input;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public abstract class CommandBase : ICommand
	{
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public virtual bool CanExecute(object parameter)
		{
			return true;
		}

		public abstract void Execute(object parameter);
	}
}
