namespace MBus_Reader.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono's settings provider writes a setting that still holds its default value, or that
        /// was never read, as an empty value, so after one save every unread text setting would
        /// come back empty. Each value is assigned to itself first, so all of them are written.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
