/*
 * Holds one raid record between two RobPlayerInfo sides and converts it to and from JSON under the
 * key constants. Load reads a saved record including its log file reference, Init reads a server
 * record and forces it to not revenged and without a log, and InitFromLocal takes the players
 * directly and stores the battle log. All three reach BaseJsonInit, which parses the fields and
 * sets isAttack_ when the battle player's id equals the current user's id. GetEnemy, IsWinForMe
 * and IsConvoyLog all derive from that flag. Save writes the keys that Load reads back.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RobLogInfo : LogInfo {
    public const string INFO_ID_KEY = "id";
    public const string IS_WIN_KEY = "isWin";
    public const string STAR_KEY = "star";
    public const string IS_REVENGE_KEY = "isRevenge";
    public const string LOSS_COIN_KEY = "lossCoin";
    public const string CREATED_AT_KEY = "createdAt";
    public const string SAILOR_TOKEN_KEY = "sailorTokens";
    public const string BATTLE_PLAYER_KEY = "battlePlayer"; 
    public const string TARGET_PLAYER_KEY = "targetPlayer"; 
    public const string IS_CONVOY_KEY = "isConvoy"; 
    public const string CONVOY_GPID_KEY = "ConvoyGpId"; 
    public const string LOG_KEY = "log";
    public const string LOG_FILE_KEY = "battleLog";
    public const string HAS_LOG_KEY = "hasLog";

    private RobPlayerInfo battleRobInfo_;
    private RobPlayerInfo targetRobInfo_;
    /// <summary>
    /// Stored from the attacker's side. Example: isWin_ 1 on a defence record makes IsWinForMe
    /// false.
    /// </summary>
    private int isWin_;
    private int star_;
    private int isRevenge_;
    private int isConvoy_; // > 0 is convoy
    private string convoyGpId_;
    private int lossCoin_;
    private List<SailorTokenInfo> sailorTokens_ = new List<SailorTokenInfo>();

    public virtual void Load(JsonValue infoJson) {
        BaseInit(infoJson);
        // Only saved records carry a log file name, read when hasLog is above 0.
        hasLog_ = (infoJson.Get(HAS_LOG_KEY).GetInt() > 0)?true:false;
        if (hasLog_) battleLog_ = infoJson.Get(LOG_FILE_KEY).GetString();
    }

    public virtual void Init(JsonValue infoJson) {
        BaseInit(infoJson);
        // These values override whatever BaseJsonInit parsed.
        isRevenge_ = 0;
        hasLog_ = false;
    }

    public virtual void InitFromLocal(RobPlayerInfo myPlayerInfo, RobPlayerInfo enemyInfo, JsonValue infoJson) {
        battleRobInfo_ = myPlayerInfo;
        targetRobInfo_ = enemyInfo;
        this.BaseJsonInit(infoJson);
        // Storing the log also triggers a RobManager save.
        SaveLogToLocal(infoJson.Get(LOG_KEY));
    }

    public virtual JsonValue Save() {
        JsonValue robLogInfo = new JsonValue();
        robLogInfo.Add(BATTLE_PLAYER_KEY, battleRobInfo_.Save());
        robLogInfo.Add(TARGET_PLAYER_KEY, targetRobInfo_.Save());
        robLogInfo.Add(IS_WIN_KEY, isWin_);
        robLogInfo.Add(STAR_KEY, star_);
        robLogInfo.Add(INFO_ID_KEY, id_);
        robLogInfo.Add(CREATED_AT_KEY, createdAt_);
        robLogInfo.Add(IS_REVENGE_KEY, isRevenge_);
        robLogInfo.Add(LOSS_COIN_KEY, lossCoin_);
        robLogInfo.Add(IS_CONVOY_KEY, isConvoy_);
        // The convoy id is written only for convoy records, matching the condition under which
        // BaseJsonInit reads it.
        if (isConvoy_ != 0) robLogInfo.Add(CONVOY_GPID_KEY, convoyGpId_);
        JsonValue sailorTokens = JsonValue.Array();
        foreach (SailorTokenInfo sailorToken in sailorTokens_) {
            JsonValue tokenJsonValue = new JsonValue();
            // Each token's ID was set to its sailor icon during parsing, so the saved id
            // round-trips through BaseJsonInit.
            tokenJsonValue.Add(RobLogInfo.INFO_ID_KEY, sailorToken.GetID());
            sailorTokens.Add(tokenJsonValue);
        }
        robLogInfo.Add(SAILOR_TOKEN_KEY, sailorTokens);
        robLogInfo.Add(HAS_LOG_KEY, (hasLog_)?1:0);
        if (hasLog_) robLogInfo.Add(LOG_FILE_KEY, battleLog_);        
        return robLogInfo;
    }

    private void BaseInit(JsonValue infoJson) {
        battleRobInfo_ = new RobPlayerInfo();
        battleRobInfo_.InitFromLog(infoJson.Get(BATTLE_PLAYER_KEY));
        targetRobInfo_ = new RobPlayerInfo();
        targetRobInfo_.InitFromLog(infoJson.Get(TARGET_PLAYER_KEY));
        this.BaseJsonInit(infoJson);
    }

    private void BaseJsonInit(JsonValue infoJson) {
        id_ = infoJson.Get(RobLogInfo.INFO_ID_KEY).GetLong();
        isWin_ = infoJson.Get(RobLogInfo.IS_WIN_KEY).GetInt();
        star_ = infoJson.Get(RobLogInfo.STAR_KEY).GetInt();
        createdAt_ = infoJson.Get(RobLogInfo.CREATED_AT_KEY).GetLong();
        isRevenge_ = infoJson.Get(RobLogInfo.IS_REVENGE_KEY).GetInt();
        lossCoin_ = infoJson.Get(RobLogInfo.LOSS_COIN_KEY).GetInt();
        isConvoy_ = infoJson.Get(RobLogInfo.IS_CONVOY_KEY).GetInt();
        if (isConvoy_ != 0) convoyGpId_ = infoJson.Get(CONVOY_GPID_KEY).GetString();
        
        JsonValue sailorTokensJson = infoJson.Get(RobLogInfo.SAILOR_TOKEN_KEY);
        for (int i = 0; i < sailorTokensJson.GetLength(); i++) {
            SailorTokenInfo sailorToken = null;
            JsonValue tokenJsonValue = sailorTokensJson.Get(i);
            // The stored id is a sailor icon. It resolves the sailor, a token with count 1 is
            // created, and then the token's ID is set back to the icon.
            int id = tokenJsonValue.Get(INFO_ID_KEY).GetInt();
            SailorInfo sailor = SailorTokenManager.GetInstance().GetSailorByIcon(id);
            sailorToken = SailorTokenManager.GetInstance().CreateTokenInfo(sailor.GetID(), 1);
            sailorToken.SetID(id);
            sailorTokens_.Add(sailorToken);
        }

        isAttack_ = false;
        // Only the current user's own attacks count as attacks; this flag decides the enemy side
        // and the win direction.
        if (battleRobInfo_.GetUserId().Equals(PlayerInfo.GetInstance().GetUserId())) 
            isAttack_ = true;
    }

    public override void SaveLogToLocal(JsonValue logJson) {
        hasLog_ = true;
        // hasLog_ is true even when no log came in, and battleLog_ is then empty.
        if (logJson == null || logJson.IsNull()) {
            battleLog_ = String.Empty;
            RobManager.GetInstance().Save();
        } else {
            battleLog_ = HTUtility.SaveBattleLogToLocal(logJson);
            RobManager.GetInstance().Save();
        }
    }

    public virtual RobPlayerInfo GetEnemy() {
        return (isAttack_)? targetRobInfo_:battleRobInfo_;
    }

    public override bool IsWinForMe() {
        return (isAttack_)? (isWin_ > 0):(isWin_ <= 0);
    }

    public virtual bool IsWin() {
        return (isWin_ > 0);
    }

    public virtual int GetLossCoin() {
        return lossCoin_;
    }
    
    public virtual bool IsRevenge() {
        return (isRevenge_ > 0);
    }

    public virtual void SetIsRevenage(bool isRevenge) {
        isRevenge_ = (isRevenge)? 1:0;
    }

    public override bool IsAttack() {
        return isAttack_;
    }

    public virtual int GetStar() {
        return star_;
    }

    public virtual List<SailorTokenInfo> GetSailorTokens() {
        return sailorTokens_;
    }

    public virtual bool IsConvoyLog() {
        // True only for convoy records in which the current user was not the attacker.
        bool result = (isConvoy_ > 0);
        if (result) {
            result = !isAttack_;
        }
        return result;
    }
    
    public virtual bool IsConvoy() {
        return (isConvoy_ > 0);
    }
}
