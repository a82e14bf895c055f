/*
 * Names the 16-bit command codes for the client's requests, grouped under banner comments by game
 * feature. A caller passes one to SocketNetCommand together with the callback for its reply, as
 * SelectServerController does with ON_GET_SERVERS. Every code except ON_MAINTAIN is const, so it
 * is fixed at compile time and can serve as a switch case label. Many groups sit in their own
 * hundreds, such as the 1400s for robbery and the 2000s for the store. The file is not in numeric
 * order, so check the whole list before picking a value for a new request.
 */
using System;
using UnityEngine;

/// <summary>
/// All members are static or const, so an instance holds nothing of its own; read codes through the
/// type name, as NetProtocol.ON_LOGIN.
/// </summary>
[Serializable]
public class NetProtocol
{
	/// <summary>
	/// Static readonly rather than const, so it is read at run time and cannot appear as a switch
	/// case label. At -1 it is the only negative code in the class, so it cannot clash with any
	/// feature code.
	/// </summary>
	[NonSerialized]
	public static readonly short ON_MAINTAIN = -1;

/************************ utility ************************/

	// 同步时间
	[NonSerialized]
	public const short ON_SYNC_TIME = 201;

	// 绑定账号
	[NonSerialized]
	public const short ON_BINDING_ACCOUNT = 202;

/************************ game data ************************/

	// 游戏登陆
	[NonSerialized]
	public const short ON_LOGIN = 1001;

	// 检查名字
	[NonSerialized]
	public const short ON_NAME_CHECKED = 1002;

	// 创建角色
	[NonSerialized]
	public const short ON_PROFILE_CREATED = 1003;

	// 跳过新手引导
	[NonSerialized]
	public const short ON_SKIP_GUIDE = 1008;

	// 加载船舱
	[NonSerialized]
	public const short ON_LOADCABINS = 901;

	// 读取水手信息
	[NonSerialized]
	public const short ON_LOADSAILORS = 902;

	// 船舱神谕值推算结果
	[NonSerialized]
	public const short ON_CABINLOGIC = 1010;

	// 建造 
	[NonSerialized]
	public const short ON_BUILD_CABIN = 2301;

	// 重新建造
	[NonSerialized]
	public const short ON_REBUILD_CABIN = 2302;

	// 查询建造
	[NonSerialized]
	public const short ON_INFO_CABIN = 2303;

	// 拆除
	[NonSerialized]
	public const short ON_REMOVE_CABIN = 2304;

	// 升级
	[NonSerialized]
	public const short ON_UPGRADE_CABIN = 2305;

	// 扩充生活舱
	[NonSerialized]
	public const short ON_EXPAND_LIVING_CABIN = 2301;

	// 加速
	[NonSerialized]
	public const short ON_SPEEDUP_CABIN = 2306;

	// 收取
	[NonSerialized]
	public const short ON_COLLECT_CABIN = 2307;

	// 扩充船舱等级
	[NonSerialized]
	public const short ON_EXPAND_CABIN = 2308;

	// 镶嵌塔石
	[NonSerialized]
	public const short ON_CABIN_INLAY_CRYSTAL = 1012;

	// 合成塔石
	[NonSerialized]
	public const short ON_CABIN_SYNTHETIC_CRYSTAL = 1013;

/***********************************************************/
	// 离线数据同步
	[NonSerialized]
	public const short ON_REGISTER = 102;

	// 加载离线数据
	[NonSerialized]
	public const short ON_LOAD_DATA = 110;

	// 加载升级配置表
	[NonSerialized]
	public const short ON_SYNC_CONFIG = 200;

	// 开宝箱
	[NonSerialized]
	public const short ON_OPEN_TREASURE = 1009;

/************************ lobby ************************/

	// 获得服务器列表
	[NonSerialized]
	public const short ON_GET_SERVERS = 300;

	// 获得支付列表
	[NonSerialized]
	public const short ON_GET_GOODS = 301;

	// 获得订单号
	[NonSerialized]
	public const short ON_GET_ORDER_NO = 302;

	// 通知sdk支付
	[NonSerialized]
	public const short ON_PAY_APPSTORE = 303;

	// 查询游戏版本信息
	[NonSerialized]
	public const short ON_GET_VERSION = 304;

/************************ VelneVia ************************/

    // VelneVia 注册
    [NonSerialized]
    public const short ON_VELNEVIA_SIGN_UP = 400;
    
    // VelneVia 登录
    [NonSerialized]
    public const short ON_VELNEVIA_LOGIN = 401;
    
/************************ game constant ************************/
	// 购买爵位
	[NonSerialized]
	public const short ON_BUY_NOBILITY = 1004;

	// 领取VIP等级奖励
	[NonSerialized]
	public const short ON_GET_VIP_REWARD = 1005;

	// 买体力
	[NonSerialized]
	public const short ON_BUY_PHYSICAL_POWER = 1006;

	// 买金币
	[NonSerialized]
	public const short ON_BUY_COIN = 1007;

/************************ crew logic sailor ************************/
	// 获得所有水手信息
	[NonSerialized]
	public const short ON_LOAD_BAR_SAILORS = 1020;

	// 获得监狱水手信息
	[NonSerialized]
	public const short ON_LOAD_PRISON_SAILORS = 1021;

	// 强化
	[NonSerialized]
	public const short ON_UPGRADE_SAILOR = 1022;

	// 激活
	[NonSerialized]
	public const short ON_RECRUIT_SAILOR = 1023;

	// 从酒馆雇佣水手
	[NonSerialized]
	public const short ON_EMPLOY_SAILOR = 1024;

	// 解雇水手
	[NonSerialized]
	public const short ON_FIRE_SAILOR = 1025;

	// 斩杀水手
	[NonSerialized]
	public const short ON_EXPEL_SAILOR = 1026;

	// 释放水手
	[NonSerialized]
	public const short ON_FREE_SAILOR = 1027;

	// 酒馆手动刷新
	[NonSerialized]
	public const short ON_MANUAL_REFRESH_SAILOR = 1028;
	
	// 扩充监狱
	[NonSerialized]
	public const short ON_EXTEND_JAIL = 1029;

	// 兑换水手令
	[NonSerialized]
	public const short ON_EXCHANGE_SAILOR_TOKEN = 1031;

	// 释放全部监狱水手
	[NonSerialized]
	public const short ON_FRELL_ALL_JAIL = 1032;

	// vip刷新水手
	[NonSerialized]
	public const short ON_ADVANCED_REFRESH_SAILOR = 1033;

	// 更好的水手
	[NonSerialized]
	public const short ON_SAILOR_TOKEN_SWITCH = 1034;

	// 水手培训
	[NonSerialized]
	public const short ON_SAILOR_TRAIN = 1035;

	// 水手培训 保存
	[NonSerialized]
	public const short ON_SAILOR_TRAIN_SAVE = 1036;

	// 监狱水手激活
	[NonSerialized]
	public const short ON_RECRUIT_PRISON_SAILOR = 1037;

/************************ arena logic ************************/
	// 拉取列表
	[NonSerialized]
	public const short ON_FETCH_ENEMIES = 1040;

	// 拉取详情
	[NonSerialized]
	public const short ON_FETCH_DETAIL = 1041;

	// 战斗
	[NonSerialized]
	public const short ON_BATTLE = 1042;

	// 查询面板信息
	[NonSerialized]
	public const short ON_ARENA_INFO = 1043;

	// 查询竞技场排行榜
	[NonSerialized]
	public const short ON_FETCH_RANKS = 1044;

	// 查询竞技可领取的竞技场奖励
	[NonSerialized]
	public const short ON_QUERY_REWARD = 1046;

	// 领取竞技场奖励
	[NonSerialized]
	public const short ON_GET_REWARD = 1047;

	// 购买挑战次数
	[NonSerialized]
	public const short ON_BUY_ARENA_COUNT = 1048;

/************************ story ************************/
	// 完成战役关卡
	[NonSerialized]
	public const short ON_FINISH_STORY = 1080;

	// 测试战斗
	[NonSerialized]
	public const short ON_TEST_BATTLE = 1081;

	// 剧情战斗
	[NonSerialized]
	public const short ON_QUICK_BATTLE = 1082;
	
/************************ elitestory ************************/
	// 获取金币、经验战役阵型
	[NonSerialized]
	public const short ON_ELITESTORY_MEMBER = 1800;

	/// <summary>
	/// Takes 1801, right after ON_ELITESTORY_MEMBER at 1800; the elite story block uses only these
	/// two values.
	/// </summary>
	[NonSerialized]
	public const short ON_ELITESTORY_FIGHT = 1801;

/************************ skill ************************/
	// 保存技能选择
	[NonSerialized]
	public const short ON_SAVE_SELECTED_SKILLS = 1100;

	// 解锁
	[NonSerialized]
	public const short ON_UNLOCK_SKILL_SLOT = 1101;

	// 检查是否可刷新
	[NonSerialized]
	public const short ON_GET_SKILL_REFRESH_COUNT = 1102;

	// 技能洗牌
	[NonSerialized]
	public const short ON_SKILL_RESET = 1103;

	// 保存洗牌
	[NonSerialized]
	public const short ON_SAVE_SKILL_RESET = 1104;

	// 重置所有技能
	[NonSerialized]
	public const short ON_RESET_ALL_SKILL = 1105;

/************************ gift ************************/

	[NonSerialized]
	public const short ON_RECEIVE_REWARD = 1060;

/************************ Cheat for test ************************/
	[NonSerialized]
	public const short ON_CHEAT = 40;

/************************ 装备和装备套装的购买以及使用操作 ************************/
	// 购买套装
	[NonSerialized]
	public const short ON_BUY_SUIT = 1201;

	// 装备套装
	[NonSerialized]
	public const short ON_EQUIP_SUIT = 1202;

	// 更换补丁帆(船帆网格)
	[NonSerialized]
	public const short ON_USE_SAIL_MESH = 1207;

	// 购买帆
	[NonSerialized]
	public const short ON_BUY_SUIT_SAIL = 1205;

	// 装备帆
	[NonSerialized]
	public const short ON_USE_SUIT_SAIL = 1206;

	// 购买头像
	[NonSerialized]
	public const short ON_BUY_ICON = 1203;

	// 更换头像
	[NonSerialized]
	public const short ON_USE_ICON = 1204;

	//查询装备信息
	[NonSerialized]
	public const short ON_QUERY_EQUIP = 1200;

/************************ 礼包类 ************************/
	[NonSerialized]
	public const short ON_QUERY_GIFT 	= 1300;	//查询
	
	/// <summary>
	/// The gift-pack block is only 1300 and 1301; the earlier gift code ON_RECEIVE_REWARD sits
	/// apart at 1060.
	/// </summary>
	[NonSerialized]
	public const short ON_GET_GIFT 		= 1301;	//领取
	
/***********************************************************/

/************************ 抢劫类 ************************/
	// 查询可抢列表
	[NonSerialized]
	public const short ON_QUERY_ROB_ENEMY = 1401;

	// 抢劫
	[NonSerialized]
	public const short ON_ROB = 1402;

	// 查询掠夺排名
	[NonSerialized]
	public const short ON_ROB_RANK = 1403;

	// 查询掠夺信息
	[NonSerialized]
	public const short ON_FETCH_ROB_INFO = 1404;

	// 查看战斗记录
	[NonSerialized]
	public const short ON_FETCH_ROB_LOG = 1405;

	// 加速掠夺
	[NonSerialized]
	public const short ON_ROB_SPEEDUP = 1406;

	// 查询商路
	[NonSerialized]
	public const short ON_QUERY_CONVOY = 1407;

	// 查询完成的商路
	[NonSerialized]
	public const short ON_QUERY_FINISH = 1408;

	// 商运
	[NonSerialized]
	public const short ON_CONVOY = 1409;

	// 鼓舞
	[NonSerialized]
	public const short ON_CONVOY_INSPIRE = 1410;

	// 购买商运次数
	[NonSerialized]
	public const short ON_BUY_CONVOY_COUNT = 1411;
	
/***********************************************************/

/************************ 好友 ************************/
	// 查询私信
	[NonSerialized]
	public const short ON_LOAD_FRIEND_MSG = 1600;

	// 发送私信
	[NonSerialized]
	public const short ON_FRIEND_SEND_MSG = 1601;

	// 删除私信
	[NonSerialized]
	public const short ON_FRIEND_DELETE_MSG = 1602;

	// 查询好友
	[NonSerialized]
	public const short ON_LOAD_FRIENDS = 1501;

	// 领取友情点
	[NonSerialized]
	public const short ON_FRIEND_GET_PP = 1508;

	// 送出友情点
	[NonSerialized]
	public const short ON_FRIEND_SEND_PP = 1507;

	// 删除好友
	[NonSerialized]
	public const short ON_FRIEND_DELETE = 1506;

	// 砸好友
	[NonSerialized]
	public const short ON_FRIEND_FIGHT = 1509;

	// 查询申请列表
	[NonSerialized]
	public const short ON_LOAD_FRIEND_REQUESTS = 1500;

	// 添加好友
	[NonSerialized]
	public const short ON_ADD_FRIEND = 1503;

	// 同意好友请求
	[NonSerialized]
	public const short ON_FRIEND_AGREE = 1504;

	// 拒绝好友请求
	[NonSerialized]
	public const short ON_FRIEND_REJECT = 1505;

/************************ 抓鱼活动 ************************/

	// 拿积分排行
	[NonSerialized]
	public const short ON_FISH_RANK = 1700;

	// 抓鱼,扔鱼叉，拿宝箱，等动作
	[NonSerialized]
	public const short ON_FISH_START = 1701;

	// 找到npc连接服务器，返回最终得分，并得到宝箱信息
	[NonSerialized]
	public const short ON_FISH_COMMIT = 1702;

	// 查询宝箱
	[NonSerialized]
	public const short ON_FISH_TREASURES = 1703;

	// 打开宝箱
	[NonSerialized]
	public const short ON_FISH_OPEN_TREASURES = 1704;

	/// <summary>
	/// Ends the fishing event block, whose codes run from 1700 to 1705 without a gap.
	/// </summary>
	[NonSerialized]
	public const short ON_FISH_GET_REWARD = 1705;

/************************ 水师驻扎问题123 ************************/

	[NonSerialized]
	public const short ON_ARMAMENT_REINFORCE	 = 1900;

	/// <summary>
	/// Second and last code of the 1900s block, next to ON_ARMAMENT_REINFORCE at 1900.
	/// </summary>
	[NonSerialized]
	public const short ON_ARMAMENT_MOVE_STEP  = 1901;

/************************ 宝藏 ************************/
	//战斗
	[NonSerialized]
	public const short ON_TREASURE_FIGHT = 2200;

/************************ 商店 ************************/
	[NonSerialized]
	public const short ON_STORE_LOAD = 2000;	//读物品
	
	/// <summary>
	/// Store codes are 2000 and 2001 only. NetStatusCode also uses these numbers, for
	/// HAS_BEEN_FRIEND and HAS_SEND_FRIEND_REQUEST. The two classes are separate number spaces: one
	/// names requests, the other names results.
	/// </summary>
	[NonSerialized]
	public const short ON_STORE_BUY = 2001;		//买东西

/************************ 每日任务 ************************/
	[NonSerialized]
	public const short ON_DAILY_TASK_LOAD		= 2100;		// 载入每日任务
	
	/// <summary>
	/// 2101 also appears in NetStatusCode as SAILOR_TRAIN_NO_ENOUGH_TOKEN; only the class a value
	/// is compared against tells which meaning applies.
	/// </summary>
	[NonSerialized]
	public const short ON_DAILY_TASK_ACCEPT		= 2101;		// 领取每日任务
	
	/// <summary>
	/// Third of the four daily task codes, between accept (2101) and reward (2103).
	/// </summary>
	[NonSerialized]
	public const short ON_DAILY_TASK_GIVE_UP	= 2102;		// 放弃每日任务
	
	/// <summary>
	/// Highest daily task code. The 2100s hold only these four codes, while treasure takes 2200 and
	/// the cabin actions take 2301 to 2308.
	/// </summary>
	[NonSerialized]
	public const short ON_DAILY_TASK_GET_REWARD = 2103;		// 领取每日任务的奖励
}
