// Stand-in for the Quirco MVVM framework: something that reports validation errors.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IErrorsAware
    {
        bool HasErrors { get; }

        event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        IEnumerable<string> AllErrors { get; }
    }
}
