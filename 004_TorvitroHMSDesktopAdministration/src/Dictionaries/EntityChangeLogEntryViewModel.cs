/*
 * Wraps one entity change log entry for display, exposing its fields as notifying properties and
 * building a link to the changed entity. Every setter writes straight to the model and raises a
 * change notification only when the value actually differs.
 */
using System;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public sealed class EntityChangeLogEntryViewModel : ViewModel<BaseEntityChangeLogEntry>
  {
    /// <summary>
    /// Built on the first read of Hyperlink and kept afterwards.
    /// </summary>
    private HyperlinkElement _hyperlink;

    /// <summary>
    /// Every property below reads and writes through the model set here.
    /// </summary>
    public EntityChangeLogEntryViewModel(BaseEntityChangeLogEntry model)
    {
      UpdateModel(model);
    }

    public long SystemId
    {
      get { return Model.SystemId; }
      set
      {
        if (Model.SystemId == value)
          return;

        Model.SystemId = value;
        OnPropertyChanged(() => SystemId);
      }
    }

    public string EntityType
    {
      get { return Model.EntityType; }
      set
      {
        if (Model.EntityType == value)
          return;

        Model.EntityType = value;
        OnPropertyChanged(() => EntityType);
      }
    }
    
    /// <summary>
    /// Uses the URI the entity supplies itself when GetEntity returns an IHyperLinkUriProvider.
    /// Otherwise, including when GetEntity returns null, it builds an open-entity link from
    /// EntityType and EntityId. EntityDisplayName is passed for both text arguments. Later changes
    /// to these properties do not rebuild the cached link.
    /// </summary>
    public HyperlinkElement Hyperlink
    {
      get
      {
        return _hyperlink ??
               (_hyperlink =
                 new HyperlinkElement((Model.GetEntity() as IHyperLinkUriProvider)?.HyperLinkUri ??
                                      new HyperlinkUri(HyperlinkGenerator.OpenEntity(EntityType, EntityId)),
                   EntityDisplayName, EntityDisplayName));
      }
    }


    public long EntityId
    {
      get { return Model.EntityId; }
      set
      {
        if (Model.EntityId == value)
          return;

        Model.EntityId = value;
        OnPropertyChanged(() => EntityId);
      }
    }

    public string EntityDisplayName
    {
      get { return Model.EntityDisplayName; }
      set
      {
        if (Model.EntityDisplayName == value)
          return;

        Model.EntityDisplayName = value;
        OnPropertyChanged(() => EntityDisplayName);
      }
    }

    public DateTime Date
    {
      get { return Model.Date; }
      set
      {
        if (Model.Date == value)
          return;

        Model.Date = value;
        OnPropertyChanged(() => Date);
      }
    }

    public string Author
    {
      get { return Model.Author; }
      set
      {
        if (Model.Author == value)
          return;

        Model.Author = value;
        OnPropertyChanged(() => Author);
      }
    }

    public string Comment
    {
      get { return Model.Comment; }
      set
      {
        if (Model.Comment == value)
          return;

        Model.Comment = value;
        OnPropertyChanged(() => Comment);
      }
    }

    /// <summary>
    /// Holds the kind of change the entry records, as an ActionKind value.
    /// </summary>
    public ActionKind Action
    {
      get { return Model.Action; }
      set
      {
        if (Model.Action == value)
          return;

        Model.Action = value;
        OnPropertyChanged(() => Action);
      }
    }



  }
}
