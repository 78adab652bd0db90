/*
 * Ticket kinds: Battery 0, Ticket 1, Token 2.
 */
namespace MyData.Data
{
	public enum eTicketType
	{
		Battery = 0,
		Ticket,
		Token
	}
}
