using System;
using System.Data;

namespace Elmebex.Wacs.Common.Util.Localization
{
    #region ILocalizer interface

    /// <summary>
    /// Localizer Interface
    /// </summary>
    public interface ILocalizer
    {
        #region Properties

        #region DefaultSystemId

        /// <summary>
        /// 현재 Locailzer에서 사용하는 SYSID
        /// </summary>
        Byte DefaultSystemId
        {
            get;
        }

        #endregion

        #region DefaultLanguageType

        /// <summary>
        /// 다국어 텍스트(KorText, EngText 등) 중 Localization에 사용되는 LangCode
        /// </summary>
        LanguageType DefaultLanguageType
        {
            // Changing the language is expected to invalidate cached text and raise
            // LanguageChanged.
            get;
            set;
        }

        #endregion

        #endregion

        #region Events

        #region LanguageChanged

        /// <summary>
        /// Localize 할 언어가 변경되었을 시 발생하는 이벤트
        /// </summary>
        event LocalizeEventHandler LanguageChanged;

        /// <summary>
        /// ILocalizer의 LanguageChanged 이벤트를 발생시킨다.
        /// </summary>
        void OnLanguageChanged(LanguageType languageType);

        #endregion

        #endregion

        #region Methods

        #region GetLocalizedForm(String languageCode)

        /// <summary>
        ///  DefaultLanguageType에 해당하는 폼 텍스트를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 폼 텍스트</returns>
        String GetLocalizedForm( String languageCode );

        #endregion

        #region GetLocalizedForm(LanguageType languageType, String languageCode)

        /// <summary>
        /// languageType에 해당하는 폼 텍스트를 반환한다.
        /// </summary>
        /// <param name="languageType">폼 텍스트의 언어</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>languageType에 해당하는 폼 텍스트</returns>
        String GetLocalizedForm( LanguageType languageType , string languageCode );

        #endregion

        #region GetLocalizedForm(params String[] languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 폼 텍스트들을 반환한다.
        /// </summary>
        /// <param name="languageCode">다국어 폼 텍스트들을 가져올 languageType의 배열</param>
        /// <returns>DefaultLanguageType에 해당하는 폼 텍스트들</returns>
        String[] GetLocalizedForm(params String[] languageCode);

        #endregion

        #region GetLocalizedForm(LanguageType languageType, params String[] languageCode)

        /// <summary>
        /// languageType에 해당하는 폼 텍스트들을 반환한다.
        /// </summary>
        /// <param name="languageType">폼 텍스트들의 언어</param>
        /// <param name="languageCode">다국어 폼 텍스트들을 가져올 languageType의 배열</param>
        /// <returns>languageType에 해당하는 폼 텍스트들</returns>
        String[] GetLocalizedForm(LanguageType languageType, params String[] languageCode);

        #endregion

        #region GetLocalizedLabel(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 라벨을 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 라벨</returns>
        String GetLocalizedLabel(String languageCode);

        #endregion

        #region GetLocalizedLabel(LanguageType languageType, String languageCode)

        /// <summary>
        /// languageType에 해당하는 라벨을 반환한다.
        /// </summary>
        /// <param name="languageType">라벨의 언어 타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>languageType에 해당하는 라벨</returns>
        String GetLocalizedLabel(LanguageType languageType, String languageCode);

        #endregion

        #region GetLocalizedLabel(params String[] languageCodes)

        /// <summary>
        /// DefaultLanguageType에 해당하는 라벨들을 반환한다.
        /// </summary>
        /// <param name="languageCodes">다국어 라벨들을 가져올 languageType의 배열</param>
        /// <returns>DefaultLanguageType에 해당하는 라벨들</returns>
        String[] GetLocalizedLabel(params String[] languageCodes);

        #endregion

        #region GetLocalizedLabel(LanguageType languageType, params String[] languageCodes)

        /// <summary>
        /// languageType에 해당하는 라벨들을 반환한다.
        /// </summary>
        /// <param name="languageType">라벨들의 언어 타입</param>
        /// <param name="languageCodes">다국어 라벨들을 가져올 languageType의 배열</param>
        /// <returns>languageType에 해당하는 라벨들</returns>
        String[] GetLocalizedLabel(LanguageType languageType, params String[] languageCodes);

        #endregion

        #region GetLocalizedTooltip(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 툴팁을 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 툴팁</returns>
        String GetLocalizedTooltip( string languageCode );

        #endregion

        #region GetLocalizedTooltip(LanguageType languageType, String languageCode)

        /// <summary>
        /// languageType에 해당하는 툴팁을 반환한다.
        /// </summary>
        /// <param name="languageType">툴팁의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>languageType에 해당하는 툴팁</returns>
        String GetLocalizedTooltip( LanguageType languageType , string languageCode );

        #endregion

        #region GetLocalizedMessage(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        Elmebex.Wacs.Common.Util.Data.WacsMessage GetLocalizedMessage( string languageCode );

        #endregion

        #region GetLocalizedMessage(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 languageType에 대한 메시지</returns>
        Elmebex.Wacs.Common.Util.Data.WacsMessage GetLocalizedMessage( LanguageType languageType , string languageCode );

        #endregion

        #region GetLocalizableMessage(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        LocalizableStarMessage GetLocalizableMessage(string languageCode);

        #endregion GetLocalizedMessage(String languageCode)

        #region GetLocalizableMessage(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 languageType에 대한 메시지</returns>
        LocalizableStarMessage GetLocalizableMessage(LanguageType languageType, string languageCode);

        #endregion GetLocalizedMessage(LanguageType languageType, String languageCode)
     
        #region GetLocalizableMessage(String languageCode, String reasonCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <param name="reasonCode">Reason Code</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        /// <seealso cref="WacsMessage"/>
        LocalizableStarMessage GetLocalizableMessage(string languageCode, string reasonCode);


        #endregion GetLocalizableMessage(String languageCode, String reasonCode)

        #region GetLocalizableMessage(LanguageType languageType, String languageCode, String reasonCode)
     
        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <param name="reasonCode">Reason Code</param>
        /// <returns>지정한 languageType에 대한 메시지</returns>
        LocalizableStarMessage GetLocalizableMessage(LanguageType languageType, string languageCode, string reasonCode);

        #endregion GetLocalizableMessage(LanguageType languageType, String languageCode, String reasonCode)

        #region CacheAllLocalizedText()

        /// <summary>
        /// 캐시되지 않은 모든 로캘라이즈된 텍스트를 캐시한다.
        /// </summary>
        void CacheAllLocalizedText();

        #endregion

        #region ClearCachedAllLocalizedText()

        /// <summary>
        /// 캐시된 로캘라이즈된 모든 텍스트를 제거한다.
        /// </summary>
        void ClearCachedAllLocalizedText();

        #endregion

        #region CacheLocalizedForm()

        /// <summary>
        /// 캐시되지 않은 모든 폼 텍스트를 캐시한다.
        /// </summary>
        void CacheLocalizedForm();

        #endregion

        #region ClearCachedLocalizedForm()

        /// <summary>
        /// 캐시된 모든 폼 텍스트를 제거한다.
        /// </summary>
        void ClearCachedLocalizedForm();

        #endregion

        #region CacheLocalizedTooltip()

        /// <summary>
        /// 캐시되지 않은 모든 툴팁을 캐시한다.
        /// </summary>
        void CacheLocalizedTooltip();

        #endregion

        #region ClearCachedLocalizedTooltip()

        /// <summary>
        /// 캐시된 모든 툴팁을 제거한다.
        /// </summary>
        void ClearCachedLocalizedTooltip();

        #endregion

        #region CacheLocalizedMessage()

        /// <summary>
        /// 캐시되지 않은 모든 메시지를 캐시한다.
        /// </summary>
        void CacheLocalizedMessage();

        #endregion

        #region ClearCachedLocalizedMessage()

        /// <summary>
        /// 캐시된 모든 메시지를 제거한다.
        /// </summary>
        void ClearCachedLocalizedMessage();

        #endregion

        #region GetSupportedLanguages()

        /// <summary>
        /// 지원 가능한 언어 목록을 데이터 테이블로 가져온다.
        /// </summary>
        DataTable GetSupportedLanguages();

        #endregion

        #endregion
    }
    #endregion
}
