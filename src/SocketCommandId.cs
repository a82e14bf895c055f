/// <summary>
/// Request codes of the shop, friend and suit screens; the values are NetProtocol's. The shop
/// loads its goods and asks an order number for the goods bought.
/// </summary>
public static class SocketCommandId
{
	public const short GOODS = NetProtocol.ON_GET_GOODS;
	public const short BUY_ITEM = NetProtocol.ON_GET_ORDER_NO;
	public const short ADDFRIEND_REQUEST = NetProtocol.ON_ADD_FRIEND;
	public const short EQUIP_SUIT = NetProtocol.ON_EQUIP_SUIT;
}
