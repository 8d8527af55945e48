#region StyleCop 규칙 무시

#pragma warning disable SA1600

#endregion

namespace Elmebex.Wacs.Common.Util.Localization
{
    #region delegate LocalizeEventHandler

    /// <summary>
    /// LocalizeEventHandler 델리게이트
    /// </summary>
    /// <param name="sender">LocalizeEventHandler 의 sender</param>
    /// <param name="e">LocalizeEventArgs</param>
    public delegate void LocalizeEventHandler(object sender, LocalizeEventArgs e);

    #endregion
}
