/// <summary>
/// 语言, in GameLanguageData's field order.
/// </summary>
public enum GameLanguage
{
    Cn,
    En,
    Hk,
    Jp,
    Kr,
    FR,
    GE,
    rs
}

/// <summary>
/// The same languages under the names UserData checks; TW is the traditional Chinese of Hk.
/// </summary>
public enum LanguageType
{
    CN,
    En,
    TW,
    JP,
    KR,
    FR,
    GE,
    RS
}
