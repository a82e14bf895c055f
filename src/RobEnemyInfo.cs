/*
 * Holds one enemy found by a rob query: the coins they own, the sailor tokens that can be won, and
 * an optional guard defending them. InitEnemy fills every field from the server's player JSON.
 * RobController reads the guard fields for its intro text and sends GetSailorTokensJson with the
 * rob request. RobEnemyView draws the coins and tokens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RobEnemyInfo : RobPlayerInfo {

        protected int ownCoin_;
        protected List<SailorTokenInfo> sailorTokens_;
        // guard info
        protected bool isGuard_;
        protected string guardId_;
        protected string guardName_;
        protected int guardLevel_;
        protected int guardNobility_;
        protected int guardWinCount_;

        public RobEnemyInfo() {
            sailorTokens_ = new List<SailorTokenInfo>();
        }

        /// <summary>
        /// The base Init and InitBasic run first, then userId_, rank_ and nobility_ are set again
        /// from this JSON's own keys. Tokens are appended to the list made in the constructor.
        /// </summary>
        public virtual void InitEnemy(JsonValue json) {
            base.Init(json);
            base.InitBasic(json);
            userId_ = json.Get("gpId").GetString();
            rank_ = json.Get("rank").GetInt();

            ownCoin_ = json.Get("coin").GetInt();
            nobility_ = json.Get("nobility").GetInt();

            JsonValue tokensJson = json.Get("sailorTokens");
            for (int i = 0; i < tokensJson.GetLength(); i++) {
                // sailor or shard
                SailorTokenInfo tokenInfo = null;

                JsonValue jsonSailor = tokensJson.Get(i);

                // Each token is built from its id alone, with a count of 1.
                tokenInfo = SailorTokenManager.GetInstance().CreateTokenInfo(jsonSailor.Get("id").GetLong(), 1);

                sailorTokens_.Add(tokenInfo);
            }


            JsonValue guardJson = json.Get("guard");
            // A guard counts as present only when the guard key exists and is not JSON null;
            // otherwise the guard fields keep their defaults.
            isGuard_ = null != guardJson && false == guardJson.IsNull();
            if(isGuard_) {
                guardId_ = guardJson.Get("gpId").GetString();
                guardNobility_ = guardJson.Get("nobility").GetInt();
                guardLevel_ = guardJson.Get("level").GetInt();
                guardName_ = guardJson.Get("name").GetString();
                guardWinCount_ = guardJson.Get("successCount").GetInt();
            }
        }

        public virtual int GetOwnCoin() {
            return ownCoin_;
        }

        public virtual List<SailorTokenInfo> GetSailorTokens() {
            return sailorTokens_;
        }

        /// <summary>
        /// Builds a JSON array of token ids in list order; it is empty when the enemy has no
        /// tokens.
        /// </summary>
        public virtual JsonValue GetSailorTokensJson() {

            JsonValue tokenJsons = JsonValue.Array();
            for (int i = 0; i < sailorTokens_.Count; i++) {
                tokenJsons.Add(sailorTokens_[i].GetID());
            }

            return tokenJsons;
        }

        public virtual bool IsGuard() {
            return isGuard_;
        }

        public virtual string GetGuardName() {
            return guardName_;
        }

        public virtual int GetGuardLevel() {
            return guardLevel_;
        }

        public virtual int GetGuardNobility() {
            return guardNobility_;
        }

        public virtual string GetGuardGpId() {
            return guardId_;
        }

        public virtual int GetGuardWinCount() {
            return guardWinCount_;
        }
    }
