/// <summary>
/// The language of the texts. The files test Chinese under two spellings, so both name one value.
/// </summary>
public static class LanguageSwitching
{
	public enum Language
	{
		cn_zh,
		zh_cn = cn_zh,
		en_us
	}

	public static Language language = Language.cn_zh;
}
