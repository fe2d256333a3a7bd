/// <summary>
/// Plain fields with no NumEx wrapping, unlike the other records.
/// </summary>
public class DBArenaCell
{
    public int pm;//战力
    public string uName;//玩家名
    public int uid;//玩家id
    public int prowerType;
    public string unionName;//联盟名称
    public int unionFlag;//联盟标志

	public DBArenaCell()
	{
	}
}
