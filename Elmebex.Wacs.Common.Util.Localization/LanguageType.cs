namespace Elmebex.Wacs.Common.Util.Localization
{
    #region enum LanguageType

    /// <summary>
    /// 언어 타입
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// 언어타입이 지정되지 않음.
        /// </summary>
        None,
        /// <summary>
        /// 영어
        /// </summary>
        ENG_LANG,
        /// <summary>
        /// 한국어
        /// </summary>
        KOR_LANG,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG1,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG2,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG3,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG4,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG5,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG6,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG7,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG8,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG9,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG10,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG11,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG12,
        /// <summary>
        /// 사용자 정의 언어
        /// </summary>
        USER_LANG13,
        Korean,
        English,
        Spanish,
        Finnish,
        Poland,
        France,
        Italien,
        Germany,
        Turkish,
        Czech,
        Arabic,
        Portuguese,
        Russian,
        ChineseSimplified,
        Taiwan
    }
    #endregion
}
