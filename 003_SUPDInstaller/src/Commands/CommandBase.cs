/*
 * Base for the installer's commands. Subclasses supply Execute and may override CanExecute, which
 * is true by default. They call OnCanExecuteChanged when their enabled state may have changed, so
 * that WPF queries it again.
 */
using System;
using System.Windows.Input;

namespace SUPDInstaller.Commands
{
    public abstract class CommandBase : ICommand
    {
       public abstract void Execute(object parameter);

        public virtual event EventHandler CanExecuteChanged;
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }
        protected void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }
    }
}
