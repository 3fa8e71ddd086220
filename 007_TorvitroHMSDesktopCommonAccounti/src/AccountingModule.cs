/*
 * Registers the accounting module's parts with the Unity container when Prism initializes the
 * module.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting {

  using System.Collections.Generic;

  using Torvitro.HMS.Desktop.Common.Accounting.Plugins;
  using Torvitro.HMS.Desktop.Common.Accounting.Search;

  using Unity;
  using Unity.Injection;
  using Prism.Modularity;
  using SmartFormat;
  using SmartFormat.Core.Settings;


  public class AccountingModule: IModule {
    private readonly IUnityContainer _container;

    public AccountingModule(IUnityContainer container) {
      _container = container;
    }

    public void Initialize() {
      Smart.Default.Settings.Formatter.ErrorAction = FormatErrorAction.Ignore;
      _container.RegisterType<object, SmartSearch>("SmartSearch");
      // Maps the sequence to an array, which Unity resolves as every named IFolioExtension
      // registration.
      _container.RegisterType<IEnumerable<IFolioExtension>, IFolioExtension[]>(new InjectionMember[0]);
    }
  }
}
