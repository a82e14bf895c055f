/*
 * Lists the integer result codes a server reply can carry, as read through
 * NetUtility.GetStatusCode. SelectServerController, for example, checks the server-list reply
 * against UNKNOW_ERROR and treats a match as maintenance. The negative codes are static readonly
 * and cannot be switch case labels, while SUCCESS (0) and every positive code are const. Values
 * are not listed in numeric order. The VelneVia codes add 9000 to the number given in each note,
 * so 1003 becomes 10003.
 */
using System;
using UnityEngine;

[Serializable]
public class NetStatusCode
{
	// 网络错误
	[NonSerialized]
	public static readonly int NET_ERROR = -2000;

	// app错误

	// 未知错误
	[NonSerialized]
	public static readonly int UNKNOW_ERROR = -1;

	// 请求参数错误
	[NonSerialized]
	public static readonly int PARAM_ERROR = -2;

	// 其他位置登录
	[NonSerialized]
	public static readonly int LOGIN_IN_OTHER_PLACE = -3;

	// 强制断线重连
	[NonSerialized]
	public static readonly int FORCE_RELOGIN = -4;

	// 请求成功
	[NonSerialized]
	public const int SUCCESS = 0;

	// 账户金币数量不足
	[NonSerialized]
	public const int NOT_ENOUGH_MONEY = 1000;
	
	// 账户货币数量不足
	[NonSerialized]
	public const int NOT_ENOUGH_COIN = 1001;

	// 账户经验值不足
	[NonSerialized]
	public const int NOT_ENOUGH_EXP = 1002;

	/// <summary>
	/// Listed between 1002 and 1003, far from its numeric neighbours. Values here are scattered
	/// through the file, so search the whole class before reusing a number such as 1047.
	/// </summary>
	[NonSerialized]
	public const int PLAYER_BASIC_DATA_ISNT_SYNC = 1047;			// 当前角色的基本数据现在不能用来操作

	// 行为作废,数据不是最新的
	[NonSerialized]
	public const int DATA_IS_NEW = 1003;

	// 账户体力数量不足
	[NonSerialized]
	public const int NOT_ENOUGH_PHYSICAL_POWER = 1004;
	
	// 账户等级低于要求
	[NonSerialized]
	public const int NOT_ENOUGH_PLAYER_LEVEL = 1005;

	// 建造队列数量达到上限
	[NonSerialized]
	public const int FULL_OF_BUILDER = 1006;
	
	// 经验书数量不足
	[NonSerialized]
	public const int NOT_ENOUGH_EXP_BOOK = 1007;

	[NonSerialized]
	public const int FULL_OF_LIVING_CABIN = 1008;

	// 游戏声望值不足
	[NonSerialized]
	public const int NOT_ENOUGH_REPUTE = 1009;

	// 监狱监禁数量已达上限
	[NonSerialized]
	public const int FULL_OF_JAIL = 1010;

	// 存在未完成的游戏平台订单
	[NonSerialized]
	public const int GAME_ORDER_UNFINISH = 1012;

	// 数据库异常
	[NonSerialized]
	public const int JDBCException = 1011;
	/// <summary>
	/// Listed ahead of SIGN_ERROR even though it is larger; the order in the file carries no
	/// meaning, and only the value matters to a comparison.
	/// </summary>
	[NonSerialized]
	public const int NOT_EXISTS_ROW = 1014;			// 不存在相应数据
	[NonSerialized]
	public const int SIGN_ERROR = 1013;				// 签名错误

	// 应用服务器处于错误的状态
	[NonSerialized]
	public const int ERROR_STATE = 1015;			// 暂时不使用
	
	[NonSerialized]
	public const int REWARD_TASK_HAD_RECEIVED = 1023;
	
	[NonSerialized]
	public const int HAS_SAILOR_IN_CABIN = 1016;

	// 套装已经存在
	[NonSerialized]
	public const int SUIT_EXIST = 1017;
	
	// 套装已戴
	[NonSerialized]
	public const int SUIT_NOT_EXIST = 1018;

	// 当前船舱类型不正确
	[NonSerialized]
	public const int ERROR_CABIN_TYPE = 1019;

	// 昵称已存在
	[NonSerialized]
	public const int PLAYER_NAME_HAD_EXIST = 1020;
	// 很可能重名
	[NonSerialized]
	public const int PLAYER_NAME_EXIST_RISK = 1021;
	[NonSerialized]
	public const int PLAYER_NAME_TOO_LONG = 1022;
	
	// 未找到掠夺对象
	[NonSerialized]
	public const int UNFOUND_PILLAGE_ENEMY = 1031;

	[NonSerialized]
	public const int SHIELD_OF_PILLAGE = 1032;
	
	[NonSerialized]
	public const int ONLINE_OF_PILLAGE = 1033;
	
	[NonSerialized]
	public const int NO_ENOUGH_COIN_CAPACITY = 1034;
	
	[NonSerialized]
	public const int NO_ENOUGH_AVAILABLE_ROB_COUNT = 1040;
	
	[NonSerialized]
	public const int SHIP_SAILOR_EXISTED = 1041;

	[NonSerialized]
	public const int STORE_REFRESH_BUY_FAIL = 1048;											//商店卖光了

	//竞技场统赛期关闭
	[NonSerialized]
	public const int ARENA_STAT_RUNNING = 1044;

	//没有可领取的竞技场奖励
	[NonSerialized]
	public const int NO_ARENA_REWARD = 10000;

	// 由数字身份证产生的网址错误区域
	[NonSerialized]
	public const int UNKNOWN_HOST = 100;

    // VelneVia 注册错误码
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_1 = 10003;	// 1003.用户名已被注册
    /// <summary>
    /// Each VelneVia sign-up code adds 9000 to the partner code noted beside it, here 1008. The
    /// offset means it does not collide with the game's own FULL_OF_LIVING_CABIN, which is also
    /// 1008.
    /// </summary>
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_2 = 10008;	// 1008.EmailId在SSO不存在
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_3 = 10009;	// 1009.Email验证码不正确
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_4 = 10010;	// 1010.该Email在SSO已绑定用户
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_5 = 10015;	// 1015.联运渠道单Email注册时Email地址格式不正确
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_6 = 10016;	// 1016.联运渠道单Email注册时Email验证码过期
    /// <summary>
    /// The only VelneVia code outside the range 10003 to 10016; it comes from partner code 1102.
    /// </summary>
    [NonSerialized]
    public const int VELNEVIA_SIGN_UP_FAIL_7 = 10102;	// 1102.邮箱验证失败
	
	// PP
	[NonSerialized]
	public const int HAS_BEEN_FRIEND = 2000;			// 已经是好友
	
	/// <summary>
	/// Friend codes fill 2000 to 2006, plus 2010.
	/// </summary>
	[NonSerialized]
	public const int HAS_SEND_FRIEND_REQUEST = 2001;	// 已经申请成为好友
	
	[NonSerialized]
	public const int PLAYER_ISNT_EXIST = 2002;			// 该玩家不存在
	
	[NonSerialized]
	public const int MSG_CONTAIN_SENSITIVE = 2003;		// 信息包含敏感词汇
	
	[NonSerialized]
	public const int FRIEND_COUNT_LIMIT = 2004;			// 个人的好友已经达到上限
	
	[NonSerialized]
	public const int FRIEND_RECEIVE_PP_COUNT_LIMIT = 2005;	// 领取友情点已经达到上限
	
	[NonSerialized]
	public const int FRIEND_SEND_PP_COUNT_LIMIT = 2006;		// 送出友情点已经达到上限
	
	[NonSerialized]
	public const int NO_EXISTED_FRIEND = 2010;			// 所找的人不是好友
	
	// 水手训练
	[NonSerialized]
	public const int SAILOR_TRAIN_NO_ENOUGH_COUNT = 2100;	// 水手训练次数不足(1100,1000)
	[NonSerialized]
	public const int SAILOR_TRAIN_NO_ENOUGH_TOKEN = 2101;	// 水手飘令不足（1002）
	
	// 抓鱼活动
	[NonSerialized]
	public const int FISH_REWARD_ALREADY_GET = 2200;		// 奖励已经获得
	[NonSerialized]
	public const int FISH_COMMIT_AGAIN = 2201;				// 已经提交，可能是重复提交
	[NonSerialized]
	public const int FISH_STAT_RUNNING = 2202;				// 活动统计中也就是现有系统中运行任务，结算完后再进行
	
	// 水师驻扎问题123
	[NonSerialized]
	public const int ARMAMENT_REINFORCE_FAIL = 2300;

	/// <summary>
	/// Convoy results start at 2500, above the 2300 used by ARMAMENT_REINFORCE_FAIL.
	/// </summary>
	[NonSerialized]
	public const int CONVOY_NO_TIME = 2500;					// 商运已关闭
	
	[NonSerialized]
	public const int CONVOY_BY_OTHER = 2501;				// 商路已被掠夺
}
