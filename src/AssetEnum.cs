/// <summary>
/// Five asset categories; members take default integer values zero through four.
/// </summary>
public enum AssetEnum
{
    Model,
    Audio,
    UIPrefab,
    Icon,
    TexBg
}
