/*
 * Plain holder for one player face: ids, name, level and experience, face and VIP values, server
 * name and card list.
 */
using System.Collections.Generic;

public class KuaFuFaceData
{
    public int id;
    public string name;
    public int level;
    public int nowExp;
    public int needExp;
    public int faceId;
    public int vipLevel;
    public string severName;
    public List<CardModel> cms;
    public int playerId;

    /// <summary>
    /// playerId is the second argument, after id, even though it is stored last. The callers shown
    /// pass i and i plus one.
    /// </summary>
    public KuaFuFaceData(int id, int playerId, string name, int level, int nowExp, int needExp, int faceId, int vipLevel, string severName, List<CardModel> cms)
    {
        this.id = id;
        this.name = name;
        this.level = level;
        this.nowExp = nowExp;
        this.needExp = needExp;
        this.faceId = faceId;
        this.vipLevel = vipLevel;
        this.severName = severName;
        this.cms = cms;

        this.playerId = playerId;
    }
}
