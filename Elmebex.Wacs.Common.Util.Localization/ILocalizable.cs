namespace Elmebex.Wacs.Common.Util.Localization
{
    #region interface ILocalizable

    /// <summary>
    /// Localize 가능한 인터페이스
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Implementers re-read their texts through the given localizer, typically in response to
        /// LanguageChanged.
        /// </summary>
        void Localize(ILocalizer localizer);
    }
    #endregion
}
