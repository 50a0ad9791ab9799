namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines an interface for an application settings storage class.
    /// </summary>
    public interface ISettingsStore
    {
        /// <summary>
        /// Returns a stored setting.
        /// </summary>
        /// <typeparam name="T">The type of the stored setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <returns>The setting value.</returns>
        T ReadSetting<T>(string name);

        /// <summary>
        /// Returns a stored setting, or a default value if the setting does not exist.
        /// </summary>
        /// <typeparam name="T">The type of the stored setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <param name="defaultValue">The default value, which is returned if no setting of the given name exists.</param>
        /// <returns>The setting value.</returns>
        T ReadSetting<T>(string name, T defaultValue);

        /// <summary>
        /// Writes a setting.
        /// </summary>
        /// <typeparam name="T">The type of the stored setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <param name="value">The setting value.</param>
        void WriteSetting<T>(string name, T value);
    }
}
