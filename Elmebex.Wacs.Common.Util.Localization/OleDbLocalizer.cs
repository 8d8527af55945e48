using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Elmebex.Wacs.Common.Util.QueryHelper;
using Environment = System.Environment;
using WacsMessage = Elmebex.Wacs.Common.Util.Data.WacsMessage;

// ReSharper disable once CheckNamespace
namespace Elmebex.Wacs.Common.Util.Localization
{
    #region class OleDbLocalizer

    /// <summary>
    /// OleDbLocalizer class
    /// </summary>
    public sealed class OleDbLocalizer : ILocalizer
    {
        #region 테이블명 정의
        private const string TBLNAME_FORM = "C_LANG_FORM";
        private const string TBLNAME_TOOLTIP = "C_LANG_TOOLTIP";
        private const string TBLNAME_MESSAGE = "C_LANG_MESSAGE";
        #endregion

        #region members

        private Byte _defaultSystemId;
        private LanguageType _defaultLanguageType;
        private OleDbQueryHelper _queryHelper;

        private Dictionary<String, string> _cachedLocalizedForm;
        private Dictionary<String, string> _cachedLocalizedTooltip;
        private Dictionary<String, WacsMessage> _cachedLocalizedMessage;

        private Boolean _useCache;
        private Boolean _isCacheAll;

        /// <summary>
        /// The {0} slot takes the LanguageType name as the text column and {1} the table name; both
        /// come from enum values and constants, never from user input.
        /// </summary>
        private const string _selAllLocalizeText = "SELECT [LANG_CODE] AS [Code], {0} AS [Text] FROM {1} WHERE SYSID = ?";
        private const string _selLocalizeText = "SELECT [LANG_CODE] AS [Code], {0} AS [Text] FROM {1} WHERE [SYSID] = ? AND [LANG_CODE] = ?";
        /// <summary>
        /// The {2} slot receives one "?" per requested code, built by the caller to match the
        /// parameter count.
        /// </summary>
        private const string _selLocalizeTexts = "SELECT [LANG_CODE] AS [Code], {0} AS [Text] FROM {1} WHERE [SYSID] = ? AND [LANG_CODE] IN ({2}) ";
        private const string _selAllLocalizedTextAndType = "SELECT [LANG_CODE] AS [Code], {0} AS [Text], [TYPE] AS [Type] FROM {1} WHERE [SYSID] = ?";
        /// <summary>
        /// Only used with a single placeholder, but keeps the IN form shared with the multi-code
        /// query.
        /// </summary>
        private const string _selLocalizedTextAndType = "SELECT [LANG_CODE] AS [Code], {0} AS [Text], [TYPE] AS [Type] FROM {1} WHERE [SYSID] = ? AND [LANG_CODE] IN ({2})";

        #endregion members

        #region OleDbLocalizer(Byte systemId, OleDbQueryHelper oleDbQueryHelper, LanguageType languageType)

        /// <summary>
        /// Creates a new instance of OleDbLocalizer
        /// <param name="systemId">System Id</param>
        /// <param name="oleDbQueryHelper">The query helper</param>
        /// <param name="languageType">System Language Type</param>
        /// </summary>
        public OleDbLocalizer(Byte systemId, OleDbQueryHelper oleDbQueryHelper, LanguageType languageType)
            : this(systemId, oleDbQueryHelper, languageType, false)
        {
        }

        /// <summary>
        /// Each language column is mapped from NULL to an empty string so every cell of the
        /// returned table is a string.
        /// </summary>
        internal string _selAllLanguage = @"SELECT IIF(ISNULL(KOR_LANG),'',KOR_LANG) , IIF(ISNULL(ENG_LANG),'',ENG_LANG), IIF(ISNULL(USER_LANG1),'',USER_LANG1), IIF(ISNULL(USER_LANG2),'',USER_LANG2), IIF(ISNULL(USER_LANG3),'',USER_LANG3), IIF(ISNULL(USER_LANG4),'',USER_LANG4), IIF(ISNULL(USER_LANG5),'',USER_LANG5), IIF(ISNULL(USER_LANG6),'',USER_LANG6), IIF(ISNULL(USER_LANG7),'',USER_LANG7), IIF(ISNULL(USER_LANG8),'',USER_LANG8), IIF(ISNULL(USER_LANG9),'',USER_LANG9), IIF(ISNULL(USER_LANG10),'',USER_LANG10), IIF(ISNULL(USER_LANG11),'',USER_LANG11), IIF(ISNULL(USER_LANG12),'',USER_LANG12), IIF(ISNULL(USER_LANG13),'',USER_LANG13 ) 
                                             FROM C_SYS_COMMON_D
                                             WHERE CODEM = 'LNG'
                                            ORDER BY CODEM, SORT";

        #endregion

        #region OleDbLocalizer(Byte systemId, OleDbQueryHelper oleDbQueryHelper, LanguageType languageType, Boolean useCache)

        /// <summary>
        /// OleDbLocalizer의 인스턴스를 초기화한다.
        /// </summary>
        /// <param name="systemId">SYSID</param>
        /// <param name="oleDbQueryHelper">oleDb query helper</param>
        /// <param name="languageType">current application language type</param>
        /// <param name="useCache">Application 실행 중에 로캘라이즈된 메시지를 메모리 상에 캐시할 지의 여부</param>
        public OleDbLocalizer(Byte systemId, OleDbQueryHelper oleDbQueryHelper, LanguageType languageType, Boolean useCache)
        {
            // All three caches are keyed by code only, not by language, so they must be cleared
            // whenever the language changes.
            _cachedLocalizedForm = new Dictionary<String, String>();
            _cachedLocalizedTooltip = new Dictionary<String, String>();
            _cachedLocalizedMessage = new Dictionary<String, WacsMessage>();

            _defaultSystemId = systemId;
            _queryHelper = oleDbQueryHelper;
            _defaultLanguageType = languageType;
            _useCache = useCache;
        }

        #endregion OleDbLocalizer(Byte systemId, OleDbQueryHelper oleDbQueryHelper, LanguageType languageType)

        #region ILocalizer 멤버

        #region Properties

        #region DefaultSystemId

        /// <summary>
        /// 현재 Locailzer에서 사용하는 SYSID
        /// </summary>
        public Byte DefaultSystemId
        {
            get
            {
                return _defaultSystemId;
            }
        }

        #endregion

        #region DefaultLanguageType

        /// <summary>
        /// 다국어 텍스트(KorText, EngText 등) 중 Localization에 사용되는 LangCode
        /// </summary>
        /// <remarks>
        /// default 언어가 변경될 시 이벤트 핸들러 호출
        /// </remarks>
        public LanguageType DefaultLanguageType
        {
            get
            {
                return _defaultLanguageType;
            }

            set
            {
                // Setting the same language does nothing: no cache reload and no event.
                if (!_defaultLanguageType.Equals(value))
                {
                    _defaultLanguageType = value;
                    // Captured before clearing, because the clear resets the cache-all flag.
                    Boolean isOriginalCacheAll = _isCacheAll;

                    // Cached entries belong to the old language; clearing first keeps lookups from
                    // returning text of that language.
                    ClearCachedAllLocalizedText();
                    if (isOriginalCacheAll)
                    {
                        // A full preload is only repeated if one had been done before, so lazily
                        // filled caches simply refill on demand.
                        CacheAllLocalizedText();
                    }

                    // Raised after the caches are refreshed so handlers that re-localize read text
                    // in the new language.
                    OnLanguageChanged(value);
                }
            }
        }

        #endregion

        #region UseCache

        /// <summary>
        /// 로캘라이즈된 메시지 캐시 여부
        /// </summary>
        /// <value>
        /// [true] 메시지를 캐시함
        /// [false] 메시지를 캐시하지 않음
        /// </value>
        [System.ComponentModel.DefaultValue( false )]
        public Boolean UseCache
        {
            get
            {
                return _useCache;
            }

            set
            {
                // Turning caching back on only changes the flag; nothing is loaded until lookups
                // or a cache call fill it.
                if (_useCache != value)
                {
                    _useCache = value;
                    // While it is off, lookups neither read nor fill the caches, so turning it off
                    // clears them.
                    if ( !value )
                    {
                        ClearCachedAllLocalizedText();
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Events

        #region LanguageChanged

        /// <summary>
        /// Localize 할 언어가 변경되었을 시 발생하는 이벤트
        /// </summary>
        public event LocalizeEventHandler LanguageChanged;

        /// <summary>
        /// ILocalizer의 LanguageChanged 이벤트를 발생시킨다.
        /// </summary>
        /// <param name="languageType">변경된 언어 타입</param>
        public void OnLanguageChanged(LanguageType languageType)
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            LocalizeEventHandler localizeEvent = LanguageChanged;

            if (localizeEvent != null)
            {
                // The sender is always null; handlers should take the localizer from the event
                // arguments.
                localizeEvent(null, new LocalizeEventArgs(this, languageType));
            }
        }

        #endregion

        #endregion

        #region Methods

        #region GetLocalizedForm(String languageCode)

        /// <summary>
        ///  DefaultLanguageType에 해당하는 폼 텍스트를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 폼 텍스트</returns>
        /// <seealso cref="DefaultLanguageType"/>
        public String GetLocalizedForm(String languageCode)
        {
            return GetLocalizedForm(DefaultLanguageType, languageCode);
        }

        #endregion GetLocalizedForm(String languageCode)

        #region GetLocalizedForm(LanguageType languageType, String languageCode)

        /// <summary>
        /// languageType에 해당하는 폼 텍스트를 반환한다.
        /// </summary>
        /// <param name="languageType">폼 텍스트의 언어</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>폼 텍스트</returns>
        public String GetLocalizedForm(LanguageType languageType, String languageCode)
        {
            // A null code returns null rather than hitting the database.
            string localizedForm = null;

            if ( languageCode != null )
            {
                // The cache is keyed by code alone, so it is read and filled only for the default
                // language while caching is on.
                if ( !UsesCacheFor( languageType ) || !_cachedLocalizedForm.TryGetValue( languageCode, out localizedForm ) )
                {
                    localizedForm = GetNotCachedText( TBLNAME_FORM, 0, languageType, languageCode );
                    // A missing row returns the code itself, and that fallback is cached too, so
                    // the database is not queried again for the same code.
                    if ( UsesCacheFor( languageType ) ) _cachedLocalizedForm[languageCode] = localizedForm;
                }
            }

            return localizedForm;
        }

        #endregion GetLocalizedForm(LanguageType languageType, String languageCode)

        #region GetLocalizedForm(params String[] languageCodes)

        /// <summary>
        /// DefaultLanguageType에 해당하는 폼 텍스트들을 반환한다.
        /// </summary>
        /// <param name="languageCodes">다국어 폼 텍스트를 가져올 languageType의 배열</param>
        /// <returns>지정한 언어 타입에 대한 폼 텍스트들의 배열</returns>
        public String[] GetLocalizedForm(params String[] languageCodes)
        {
            return GetLocalizedForm(DefaultLanguageType, languageCodes);
        }

        #endregion GetLocalizedForm(params String[] languageCodes)

        #region GetLocalizedForm(LanguageType languageType, params String[] languageCodes)

        /// <summary>
        /// 지정한 언어 타입에 대한 폼 텍스트들을 반환한다.
        /// </summary>
        /// <param name="languageType">언어 타입</param>
        /// <param name="languageCodes">다국어 폼 텍스트를 가져올 languageType의 배열</param>
        /// <returns>지정한 언어 타입에 대한 폼 텍스트들의 배열</returns>
        public String[] GetLocalizedForm(LanguageType languageType, params String[] languageCodes)
        {
            // A code is looked up in the cache first; only codes not yet cached go to the database
            // in one query.
            return GetLocalizedText(TBLNAME_FORM, 0, languageType, languageCodes);
        }

        #endregion GetLocalizedForm(LanguageType languageType, params String[] languageCodes)

        #region GetLocalizedLabel(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 라벨을 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 라벨</returns>
        public String GetLocalizedLabel(String languageCode)
        {
            return GetLocalizedLabel(DefaultLanguageType, languageCode);
        }

        #endregion GetLocalizedLabel(String languageCode)

        #region GetLocalizedLabel(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 라벨을 반환한다.
        /// </summary>
        /// <param name="languageType">라벨의 언어 타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 언어 타입에 대한 라벨</returns>
        public String GetLocalizedLabel(LanguageType languageType, String languageCode)
        {
            String label = GetLocalizedForm(languageType, languageCode);
            // A code with no translation comes back as the code itself and gets no " :" suffix, so
            // missing captions stay recognisable.
            if (label != languageCode)
            {
                label += " :";
            }

            return label;
        }

        #endregion GetLocalizedLabel(LanguageType languageType, String languageCode)

        #region GetLocalizedLabel(params String[] languageCodes)

        /// <summary>
        /// DefaultLanguageType에 해당하는 라벨의 목록을 반환한다.
        /// </summary>
        /// <param name="languageCodes">다국어 라벨들을 가져올 languageType의 배열</param>
        /// <returns>DefaultLanguageType에 해당하는 라벨들의 배열</returns>
        public String[] GetLocalizedLabel(params String[] languageCodes)
        {
            return GetLocalizedLabel(DefaultLanguageType, languageCodes);
        }

        #endregion GetLocalizedLabel(params String[] languageCodes)

        #region GetLocalizedLabel(LanguageType languageType, params String[] languageCodes)

        /// <summary>
        /// 지정한 언어 타입에 대한 라벨의 목록을 반환한다.
        /// </summary>
        /// <param name="languageType">라벨들의 언어 타입</param>
        /// <param name="languageCodes">다국어 라벨들을 가져올 languageType의 배열</param>
        /// <returns>languageType에 해당하는 라벨들의 배열</returns>
        public String[] GetLocalizedLabel(LanguageType languageType, params String[] languageCodes)
        {
            String[] labels = GetLocalizedForm(languageType, languageCodes);
            if (labels != null)
            {
                // Unlike the single-code form, every entry gets " :" even when it fell back to its
                // code.
                for (int i = 0; i < labels.Length; i++)
                {
                    labels[i] += " :";
                }
            }

            return labels;
        }

        #endregion GetLocalizedLabel(LanguageType languageType, params String[] languageCodes)

        #region GetLocalizedTooltip(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 툴팁을 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 툴팁</returns>
        /// <seealso cref="DefaultLanguageType"/>
        public String GetLocalizedTooltip( string languageCode )
        {
            return GetLocalizedTooltip( DefaultLanguageType, languageCode );
        }

        #endregion GetLocalizedTooltip(String languageCode)

        #region GetLocalizedTooltip(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 툴팁을 반환한다.
        /// </summary>
        /// <param name="languageType">툴팁의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 languageType에 대한 툴팁</returns>
        public String GetLocalizedTooltip( LanguageType languageType , string languageCode )
        {
            String localizedTooltip = null;
            if ( languageCode != null )
            {
                // Tooltips use their own cache, separate from form captions, so a caption cached
                // under the same code is not reused here.
                if ( !UsesCacheFor( languageType ) || !_cachedLocalizedTooltip.TryGetValue( languageCode , out localizedTooltip ) )
                {
                    localizedTooltip = GetNotCachedText( TBLNAME_TOOLTIP , 0 , languageType , languageCode ); 

                    // DB에서 가져온 Tooltip이 없을 경우 Form에서 가져오기
                    if ( String.IsNullOrEmpty(localizedTooltip) || localizedTooltip.Equals(languageCode) )
                    {
                        // The form caption is used as a tooltip fallback; if it is missing too,
                        // the code itself is cached as the tooltip.
                        localizedTooltip = GetNotCachedText( TBLNAME_FORM , 0 , languageType , languageCode );
                    }
                    if ( UsesCacheFor( languageType ) ) _cachedLocalizedTooltip[languageCode] = localizedTooltip;
                }
            }
            return localizedTooltip;
        }

        #endregion GetLocalizedTooltip(LanguageType languageType, String languageCode)

        #region GetLocalizedTooltip(params String[] languageCodes)

        /// <summary>
        /// DefaultLanguageType에 해당하는 툴팁들을 반환한다.
        /// </summary>
        /// <param name="languageCodes">다국어 툴팁 텍스트들을 가져올 languageType의 배열</param>
        /// <returns>DefaultLanguageType에 해당하는 툴팁들</returns>
        /// <seealso cref="DefaultLanguageType"/>
        public String[] GetLocalizedTooltip(params String[] languageCodes)
        {
            return GetLocalizedTooltip(DefaultLanguageType, languageCodes);
        }

        #endregion GetLocalizedTooltip(params String[] languageCodes)

        #region GetLocalizedTooltip(LanguageType languageType, params String[] languageCodes)

        /// <summary>
        /// 지정한 언어 타입에 대한 툴팁들을 반환한다.
        /// </summary>
        /// <param name="languageType">툴팁들의 언어</param>
        /// <param name="languageCodes">다국어 툴팁 텍스트들의 languageCode 배열</param>
        /// <returns>지정한 languageType에 대한 툴팁들</returns>
        public String[] GetLocalizedTooltip(LanguageType languageType, params String[] languageCodes)
        {
            // The batch path has no fallback to form captions, so it may return the code where the
            // single-code path returns a caption.
            return GetLocalizedText(TBLNAME_TOOLTIP, 0, languageType, languageCodes);
        }

        #endregion GetLocalizedTooltip(LanguageType languageType, params String[] languageCodes)

        #region GetLocalizedMessage(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        public WacsMessage GetLocalizedMessage(String languageCode)
        {
            return GetLocalizedMessage(DefaultLanguageType, languageCode);
        }

        #endregion GetLocalizedMessage(String languageCode)

        #region GetLocalizedMessage(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 languageType에 대한 메시지</returns>
        public WacsMessage GetLocalizedMessage(LanguageType languageType, String languageCode)
        {
            // Null for a null code; callers that dereference the result must pass a non-null code.
            WacsMessage wacsMessage = null;

            if (languageCode != null)
            {
                if (!UsesCacheFor(languageType) || !_cachedLocalizedMessage.TryGetValue(languageCode, out wacsMessage))
                {
                    // Database errors are not caught here and propagate to the caller; a missing
                    // row gives a message of type None whose text is the code.
                    wacsMessage = GetNotCachedTextAndType(TBLNAME_MESSAGE, languageType, languageCode);
                    if (UsesCacheFor(languageType)) _cachedLocalizedMessage[languageCode] = wacsMessage;
                }
            }

            return wacsMessage;
        }

        #endregion GetLocalizedMessage(LanguageType languageType, String languageCode)

        #region GetLocalizableMessage(String languageCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        /// <seealso cref="WacsMessage"/>
        public LocalizableStarMessage GetLocalizableMessage(String languageCode)
        {
            return GetLocalizableMessage(DefaultLanguageType, languageCode, null);
        }
        #endregion

        #region GetLocalizableMessage(LanguageType languageType, String languageCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <returns>지정한 languageType에 대한 메시지(ILocalizable)</returns>
        public LocalizableStarMessage GetLocalizableMessage(LanguageType languageType, String languageCode)
        {
            return GetLocalizableMessage(languageType, languageCode, null);
        }
        #endregion
     
        #region GetLocalizableMessage(String languageCode, String reasonCode)

        /// <summary>
        /// DefaultLanguageType에 해당하는 메시지를 반환한다.
        /// </summary>
        /// <param name="languageCode">LangCode</param>
        /// <param name="reasonCode">Reason Code</param>
        /// <returns>DefaultLanguageType에 해당하는 메시지</returns>
        /// <seealso cref="DefaultLanguageType"/>
        /// <seealso cref="WacsMessage"/>
        public LocalizableStarMessage GetLocalizableMessage(String languageCode, String reasonCode)
        {
            return GetLocalizableMessage(DefaultLanguageType, languageCode, reasonCode);
        }
        #endregion
        #region GetLocalizableMessage(LanguageType languageType, String languageCode, String reasonCode)

        /// <summary>
        /// 지정한 언어 타입에 대한 메시지를 반환한다.
        /// </summary>
        /// <param name="languageType">메시지의 언어타입</param>
        /// <param name="languageCode">LangCode</param>
        /// <param name="reasonCode">Reason Code</param>
        /// <returns>지정한 languageType에 대한 메시지(ILocalizable)</returns>
        public LocalizableStarMessage GetLocalizableMessage(LanguageType languageType, String languageCode, String reasonCode)
        {
            var localizedMessage = GetLocalizedMessage(languageType, languageCode);

            // Only the type and raw text of the cached message are taken, so the new message owns
            // its own piece list and reason code.
            return new LocalizableStarMessage(this, languageCode, localizedMessage.Type, localizedMessage.RawMessage, reasonCode);
        }

        #endregion

        #region CacheAllLocalizedText()

        /// <summary>
        /// 캐시되지 않은 모든 로캘라이즈된 텍스트를 캐시한다.
        /// </summary>
        public void CacheAllLocalizedText()
        {
            // Each step swallows its own errors, so a failed query leaves that cache partly filled
            // while the flag still ends up true.
            CacheLocalizedForm();
            CacheLocalizedTooltip();
            CacheLocalizedMessage();
            _isCacheAll = true;
        }

        #endregion CacheAllLocalizedText()

        #region ClearCachedAllLocalizedText()

        /// <summary>
        /// 캐시된 로캘라이즈된 모든 텍스트를 제거한다.
        /// </summary>
        public void ClearCachedAllLocalizedText()
        {
            // Resetting the flag here is what the language setter relies on to decide whether to
            // preload again.
            ClearCachedLocalizedForm();
            ClearCachedLocalizedMessage();
            ClearCachedLocalizedTooltip();
            _isCacheAll = false;
        }

        #endregion ClearCachedAllLocalizedText()

        #region CacheLocalizedForm()

        /// <summary>
        /// 캐시되지 않은 모든 폼 텍스트를 캐시한다.
        /// </summary>
        public void CacheLocalizedForm()
        {
            OleDbParamList paramList = new OleDbParamList();
            // UnsignedTinyInt matches the byte SYSID.
            paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;

            IDataReader reader = null;

            try
            {
                // DefaultLanguageType is always used here, so preloading fills the cache in the
                // current default language only.
                reader = _queryHelper.ExecuteReader(String.Format(_selAllLocalizeText, DefaultLanguageType, TBLNAME_FORM), paramList);
        
                while (reader.Read())
                {
                    try
                    {
                        // Existing entries are overwritten; a row whose code or text is NULL fails
                        // GetString and is skipped.
                        _cachedLocalizedForm[reader.GetString(0)] = reader.GetString(1);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        #endregion CacheLocalizedForm()

        #region ClearCachedLocalizedForm()

        /// <summary>
        /// 캐시된 폼 텍스트를 제거한다.
        /// </summary>
        public void ClearCachedLocalizedForm()
        {
            _cachedLocalizedForm.Clear();
        }

        #endregion ClearCachedLocalizedForm()

        #region CacheLocalizedTooltip()

        /// <summary>
        /// 캐시되지 않은 모든 툴팁 텍스트를 캐시한다.
        /// </summary>
        public void CacheLocalizedTooltip()
        {
            OleDbParamList paramList = new OleDbParamList();
            paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;

            IDataReader reader = null;

            try
            {
                reader = _queryHelper.ExecuteReader(String.Format(_selAllLocalizeText, DefaultLanguageType, TBLNAME_TOOLTIP), paramList);
                
                while (reader.Read())
                {
                    try
                    {
                        _cachedLocalizedTooltip[reader.GetString(0)] = reader.GetString(1);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        #endregion CacheLocalizedTooltip()

        #region ClearCachedLocalizedTooltip()

        /// <summary>
        /// 캐시된 툴팁 텍스트를 제거한다.
        /// </summary>
        public void ClearCachedLocalizedTooltip()
        {
            _cachedLocalizedTooltip.Clear();
        }

        #endregion ClearCachedLocalizedTooltip()

        #region CacheLocalizedMessage()

        /// <summary>
        /// 캐시되지 않은 모든 메시지을 캐시한다.
        /// </summary>
        public void CacheLocalizedMessage()
        {
            OleDbParamList paramList = new OleDbParamList();
            paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;

            IDataReader reader = null;

            try
            {
                reader = _queryHelper.ExecuteReader(String.Format(_selAllLocalizedTextAndType, DefaultLanguageType, TBLNAME_MESSAGE), paramList);

                while (reader.Read())
                {
                    try
                    {
                        // The TYPE column is converted to byte and cast to the message type; rows
                        // whose value does not convert are skipped.
                        _cachedLocalizedMessage[reader.GetString(0)] = new WacsMessage((WacsMessage.MessageType)Convert.ToByte(reader.GetValue(2)), reader.GetString(1));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        #endregion CacheLocalizedMessage()

        #region ClearCachedLocalizedMessage()

        /// <summary>
        /// 캐시된 메시지 텍스트를 제거한다.
        /// </summary>
        public void ClearCachedLocalizedMessage()
        {
            _cachedLocalizedMessage.Clear();
        }

        #endregion ClearCachedLocalizedMessage()

        #region GetLocalizedText(String tableName, Byte type, LanguageType languageType, params String[] languageCodes)

        /// <summary>
        /// 해당 언어에 대한 텍스트들을 반환한다.
        /// </summary>
        /// <param name="tableName">텍스트의 실질 위치인 테이블명</param>
        /// <param name="type">C_LANG_MESSAGE 테이블의 type 값</param>
        /// <param name="languageType">텍스트의 언어 타입</param>
        /// <param name="languageCodes">다국어 텍스트의 languageCode 배열</param>
        /// <returns>지정한 languageType에 대한 텍스트들</returns>
        /// <remarks>cache된 text를 우선 확인하고 없는 text는 db에서 검색하여 return해줌.</remarks>
        private String[] GetLocalizedText(string tableName, byte type, LanguageType languageType, params string[] languageCodes)
        {
            string[] returnStr = null;

            // A null array throws here; an empty array returns null rather than an empty array.
            if (languageCodes.Length > 0)
            {
                Dictionary<string, string> cachedLocalizedText = null;

                if (tableName.Equals(TBLNAME_FORM))
                {
                    cachedLocalizedText = _cachedLocalizedForm;
                }
                else if (tableName.Equals(TBLNAME_TOOLTIP))
                {
                    cachedLocalizedText = _cachedLocalizedTooltip;
                }

                // Any table other than form or tooltip gets an empty array, so message codes
                // cannot be fetched through this path.
                if (cachedLocalizedText == null)
                {
                    return new string[0];
                }
                // Text of another language, or any text while caching is off, is neither read from
                // nor kept in the cache.
                if (!UsesCacheFor(languageType))
                {
                    cachedLocalizedText = new Dictionary<string, string>();
                }
                List<String> notCachedCode = new List<string>();
                Dictionary<String, String> localizedTexts = new Dictionary<string, string>();

                foreach (string cultureCode in languageCodes)
                {
                    // Duplicate codes are added once per occurrence, producing duplicate IN
                    // parameters; the query still returns each row once.
                    if (!cachedLocalizedText.ContainsKey(cultureCode))
                    {
                        notCachedCode.Add(cultureCode);
                    }
                }

                if (notCachedCode.Count > 0)
                {
                    // Only codes absent from the cache are queried, so a preloaded cache avoids
                    // any database round trip.
                    localizedTexts = GetNotCachedText(tableName, type, languageType, notCachedCode.ToArray());
                }

                returnStr = new string[languageCodes.Length];

                for (int i = 0; i < languageCodes.Length; i++)
                {
                    String localizedText = null;
                    // Fresh results win over the cache; codes not found in either fall back to the
                    // code itself and are not cached.
                    if (!localizedTexts.TryGetValue(languageCodes[i], out localizedText))
                    {
                        try
                        {
                            if (cachedLocalizedText.ContainsKey(languageCodes[i]))
                            {
                                localizedText = cachedLocalizedText[languageCodes[i]];
                            }
                            else
                            {
                                localizedText = languageCodes[i];
                            }
                        }
                        catch (KeyNotFoundException)
                        {
                            localizedText = languageCodes[i];
                        }
                    }
                    else
                    {
                        // Only codes found in the database are stored, so missing codes are
                        // queried again on the next call.
                        cachedLocalizedText[languageCodes[i]] = localizedText;
                    }
                    // The result keeps the order and length of the input, one entry per requested
                    // code, duplicates included.
                    returnStr[i] = localizedText;
                }
            }

            return returnStr;
        }
        #endregion GetLocalizedText(String tableName, Byte type, LanguageType languageType, params String[] languageCodes)

        #region GetNotCachedText(String tableName, Byte type, LanguageType languageType, String languageCode)

        /// <summary>
        /// 텍스트를 반환한다.
        /// </summary>
        /// <param name="tableName">텍스트의 실질 위치인 테이블명</param>
        /// <param name="type">C_LANG_MESSAGE 테이블의 type 값</param>
        /// <param name="languageType">텍스트의 언어 타입</param>
        /// <param name="languageCode">다국어 텍스트의 languageCode</param>
        /// <returns>지정한 languageType에 대한 텍스트, 없거나 오류 시 languageCode</returns>
        /// <remarks>cache를 체크하지 않고 text를 db에서 검색하여 return해줌</remarks>
        private String GetNotCachedText(string tableName, Byte type, LanguageType languageType, String languageCode)
        {
            IDataReader reader = null;

            try
            {
                OleDbParamList paramList = new OleDbParamList();
                paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;
                // Unlike the other queries, a null code is not mapped to DBNull; callers check for
                // null before calling.
                paramList.Add(new OleDbParameter("p_LangCode", OleDbType.VarWChar)).Value = languageCode;

                reader = _queryHelper.ExecuteReader(String.Format(_selLocalizeText, languageType, tableName), paramList);

                // Only the first matching row is used; no row, a NULL text or any error gives back
                // the code itself.
                return reader.Read() ? reader.GetString(1) : languageCode;
            }
            catch
            {
                return languageCode;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        #endregion GetNotCachedText(String tableName, Byte type, LanguageType languageType, String languageCode)

        #region GetNotCachedText(String tableName, Byte type, LanguageType languageType, String[] languageCodes)

        /// <summary>
        /// 텍스트들을 반환한다.
        /// </summary>
        /// <param name="tableName">텍스트의 실질 위치인 테이블명</param>
        /// <param name="type">C_LANG_MESSAGE 테이블의 type 값</param>
        /// <param name="languageType">텍스트의 언어 타입</param>
        /// <param name="languageCodes">다국어 텍스트의 languageCode 배열</param>
        /// <returns>지정한 languageType에 대한 텍스트들</returns>
        /// <remarks>cache를 체크하지 않고 text를 db에서 검색하여 return해줌</remarks>
        private Dictionary<String, string> GetNotCachedText(string tableName, Byte type, LanguageType languageType, String[] languageCodes)
        {
            Dictionary<String, string> returnDictionary = new Dictionary<String, String>();

            if (languageCodes.Length > 0)
            {
                StringBuilder langCodeBuilder = new StringBuilder();
                // One placeholder per code; OLE DB binds "?" by position, so this count must match
                // the parameters added below.
                foreach (String langCode in languageCodes)
                {
                    // Example: three codes give "?,?,?," and the trailing comma is cut off when
                    // the query is formatted.
                    langCodeBuilder.Append("?,");
                }

                OleDbParamList paramList = new OleDbParamList();
                // SYSID goes first because its "?" comes before the IN list in the query text.
                paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;

                int paramIndex = 0;
                foreach (String langCode in languageCodes)
                {
                    // Parameter names only need to be distinct; binding is by order, not name.
                    paramList.Add(new OleDbParameter("p_LangCode" + paramIndex++, OleDbType.VarWChar)).Value = (object)langCode ?? DBNull.Value;
                }

                IDataReader reader = null;

                // There is no catch here, so a query failure propagates to the caller, unlike the
                // single-code lookup.
                try
                {
                    reader = _queryHelper.ExecuteReader(string.Format(_selLocalizeTexts, languageType, tableName, langCodeBuilder.ToString(0, langCodeBuilder.Length - 1)), paramList);
                    while (reader.Read())
                    {
                        try
                        {
                            // Rows with a NULL code or text are skipped; a repeated code keeps the
                            // last row read.
                            returnDictionary[reader.GetString(0)] = reader.GetString(1);
                        } catch
                        {
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                    }
                }
            }

            return returnDictionary;
        }

        #endregion GetNotCachedText(String tableName, Byte type, LanguageType languageType, String[] languageCodes)

        #region GetNotCachedTextAndType(String tableName, LanguageType languageType, String languageCode)

        /// <summary>
        /// 텍스트와 메시지 타입을 반환한다.
        /// </summary>
        /// <param name="tableName">텍스트의 실질 위치인 테이블명</param>
        /// <param name="languageType">텍스트의 언어 타입</param>
        /// <param name="languageCode">다국어 텍스트의 languageCode</param>
        /// <returns>지정한 languageType에 대한 메시지</returns>
        /// <remarks>cache를 체크하지 않고 text를 db에서 검색하여 return해줌</remarks>
        private WacsMessage GetNotCachedTextAndType(string tableName, LanguageType languageType, String languageCode)
        {
            OleDbParamList paramList = new OleDbParamList();
            paramList.Add(new OleDbParameter("p_SysID", OleDbType.UnsignedTinyInt)).Value = _defaultSystemId;
            paramList.Add(new OleDbParameter("p_LangCode", OleDbType.VarWChar)).Value = (object)languageCode ?? DBNull.Value;

            StringBuilder langCodeBuilder = new StringBuilder();
            // A single placeholder, so the shared IN query receives exactly one code.
            langCodeBuilder.Append("?,");

            IDataReader reader = null;

            try
            {
                reader = _queryHelper.ExecuteReader(String.Format(_selLocalizedTextAndType, languageType, tableName, langCodeBuilder.ToString(0, langCodeBuilder.Length - 1)), paramList);

                // A missing row yields a message of type None whose text is the code, so callers
                // still get a non-null message.
                return reader.Read() 
                    ? new WacsMessage((WacsMessage.MessageType)Convert.ToByte(reader.GetValue(2)), reader.GetString(1))
                    : new WacsMessage(WacsMessage.MessageType.None, languageCode);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        #endregion

        #region UsesCacheFor(LanguageType languageType)

        /// <summary>
        /// The caches hold text of DefaultLanguageType only, and are used only while UseCache is on.
        /// </summary>
        private Boolean UsesCacheFor(LanguageType languageType)
        {
            return _useCache && languageType.Equals(_defaultLanguageType);
        }

        #endregion

        #region GetSupportedLanguages()

        /// <summary>
        /// OLEDB에서 지원하는 모든 언어들을 반환한다.
        /// </summary>
        public DataTable GetSupportedLanguages()
        {
            // Columns come back in the order listed in the query, Korean first, then English and
            // the user languages, each row for one LNG entry.
            return _queryHelper.FillDataTable(_selAllLanguage);
        }
        #endregion

        #endregion

        #endregion
    }
    #endregion
}
