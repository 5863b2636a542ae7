namespace Quest.MMC.Utils
{
  /// <summary>
  /// Values follow declaration order, from Primary at 0 to StandAlone at 3.
  /// </summary>
  public enum SnapinType
  {
    Primary,
    Extension,
    Dynamic,
    StandAlone
  }
}
