/*
 * Turns a container log entry into display text. Type picks the translation key, and for Mount and
 * Unmount the Option narrows it further. A combination with no key falls back to the enum name.
 */
using Solroto.Model.Enums;
using Solroto.Services.Interfaces.Translation;

namespace Solroto.Model.Logs
{
    public class ContainerEvent : BaseLogEvent
    {
        #region Public Properties

        public ContainerEventOption Option { get; set; }

        public ContainerEventType Type { get; set; }

        #endregion Public Properties

        #region Protected Methods

        protected override string GetTranslation(ITranslationService translationService)
        {
            // Create is the one type whose key differs from its enum name, because it uses
            // "Created".
            switch (Type)
            {
                case ContainerEventType.Create:
                    return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Created");

                case ContainerEventType.Edit:
                    return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Edit");

                case ContainerEventType.Delete:
                    return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Delete");

                case ContainerEventType.Import:
                    return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Import");

                // A Mount whose Option is none of these three, for example
                // ContainerEventOption.Default, leaves the switch and ends up at the fallback
                // below.
                case ContainerEventType.Mount:
                    switch (Option)
                    {
                        case ContainerEventOption.MountError:
                            return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Mount.Error");

                        case ContainerEventOption.MountManually:
                            return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Mount.Manually");

                        case ContainerEventOption.MountSuccessfully:
                            return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Mount.Successfully");
                    }

                    break;

                // Unmount works the same way, but only UnmountByInactivity and UnmountManually
                // have a key.
                case ContainerEventType.Unmount:
                    switch (Option)
                    {
                        case ContainerEventOption.UnmountByInactivity:
                            return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Unmount.Inactivity");

                        case ContainerEventOption.UnmountManually:
                            return translationService.GetTranslation("Solroto.Enum.ContainerEventType.Unmount.Manually");
                    }

                    break;
            }

            // The fallback text is not translated: a Mount with Option Default shows as "Mount".
            return Type.ToString();
        }

        #endregion Protected Methods
    }
}
