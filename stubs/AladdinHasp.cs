// Stand-in for Aladdin.HASP (the HASP licence dongle API of the dongle's maker). There is no dongle
// here and a licence check must stay in force, so Login always refuses with HaspNotFound and no
// session is ever opened. Only the members License.CheckHasp calls.
namespace Aladdin.HASP
{
	public enum HaspStatus
	{
		StatusOk = 0,
		HaspNotFound = 7,
	}

	public class HaspFeature
	{
		private HaspFeature()
		{
		}

		/// <summary>The default feature of the key.</summary>
		public static HaspFeature Default
		{
			get { return new HaspFeature(); }
		}
	}

	public class Hasp
	{
		public Hasp(HaspFeature feature)
		{
		}

		/// <summary>No key is attached, so every login is refused.</summary>
		public HaspStatus Login(string vendorCode)
		{
			return HaspStatus.HaspNotFound;
		}

		public bool IsLoggedIn()
		{
			return false;
		}

		public HaspStatus Logout()
		{
			return HaspStatus.HaspNotFound;
		}
	}
}
