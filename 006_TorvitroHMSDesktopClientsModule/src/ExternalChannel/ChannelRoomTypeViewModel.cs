/*
 * Wraps one ChannelRoomType, mapping a room type to the channel's external room code. The external
 * code maps to the model's ExternalId, and RoomType is looked up in the room type dictionary on
 * each read. Setters write to the model and raise change notices.
 */
namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities.Channels;

    public sealed class ChannelRoomTypeViewModel : ContextAwareViewModel<ChannelRoomType>
    {
        public ChannelRoomTypeViewModel(ClientsModuleViewModelContext context, ChannelRoomType model)
            : base(context)
        {
            UpdateModel(model);
        }

        public ClientsModuleViewModelContext ClientsModuleViewModelContext => Context as ClientsModuleViewModelContext;

        public string ExternalRoomTypeCode
        {
            get
            {
                return Model.ExternalId;
            }

            set
            {
                if (Model.ExternalId == value)
                {
                    return;
                }

                Model.ExternalId = value;
                OnPropertyChanged(() => ExternalRoomTypeCode);
            }
        }

        public RoomTypeViewModel RoomType
        {
            get
            {
                return Dictionaries.RoomType.Get(Model.RoomTypeId);
            }

            set
            {
                // A null value always passes this check: RoomTypeId becomes 0 and a change is
                // raised even if it was already 0.
                if (value != null && Model.RoomTypeId == value.Id)
                {
                    return;
                }

                Model.RoomTypeId = value == null ? 0 : value.Model.Id;
                OnPropertyChanged(() => RoomType);
            }
        }
    }
}
