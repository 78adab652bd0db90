// Stand-in for the game's Java billing plug-in on Android (com.dorsaren.revolt3.aosiab.PluginBilling,
// over Google Play in-app billing), reached through AndroidJavaClass. Register() puts it in the
// engine stand-in's Java class registry; the start and the tests call it once.
// Static methods, as IAB_Aos calls them:
//   billingInit(objectName, publicKey)          -> OnInitBillingOK("OK")
//   billingInventoryCheck(string[] productIds)  -> OnInventoryCheckOk([{"id":..,"price":..}, ...])
//                                                  (the store's listing: each product at the dollar price
//                                                  the game's goods table gives it)
//   billingPurchaseConsume(productId, payload)  -> BillingError(reason), or BillingResult(purchase)
// Answers go to the GameObject named in billingInit by UnitySendMessage, at the start of the next
// frame, as the device delivers them. Every purchase is answered unpaid (BillingError) unless a test
// has set PayPurchases.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using UnityEngine;

public sealed class AosBillingPlugin : IJavaStandIn
{
	public const string ClassName = "com.dorsaren.revolt3.aosiab.PluginBilling";
	public const string DefaultPrice = "$0.99";

	public class Purchase
	{
		public string ProductId;
		public string Payload;
		public bool Paid;
	}

	/// <summary>Tests only: when true, purchases are paid and answered with BillingResult.</summary>
	public static bool PayPurchases;

	/// <summary>Store prices by product id; a product not listed costs DefaultPrice.</summary>
	public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

	/// <summary>Purchases asked for, in order.</summary>
	public static readonly List<Purchase> Purchases = new List<Purchase>();

	static readonly Queue<(string method, string message)> pending_ = new Queue<(string, string)>();
	static string objectName_;
	static bool registered_;

	/// <summary>Registers the Java class; answers still pending from an earlier scene are dropped.
	/// The store lists each product of the shipped data file's goods table at its GoodsPrice dollars.</summary>
	public static void Register()
	{
		AndroidJavaClass.Register(ClassName, new AosBillingPlugin());
		pending_.Clear();
		if (!registered_)
		{
			registered_ = true;
			ListPrices(Path.Combine(AppContext.BaseDirectory, "MyData", "Data", "GameData.sql"));
			EngineHost.FrameBegin += Deliver;
		}
	}

	static void ListPrices(string sqlPath)
	{
		using (var db = new SqliteConnection("Data Source=:memory:"))
		{
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = File.ReadAllText(sqlPath);
			cmd.ExecuteNonQuery();
			cmd.CommandText = "SELECT GoodsAndroidID, GoodsPrice FROM RV3_ShopGoodsTable WHERE GoodsAndroidID <> '0'";
			using (var reader = cmd.ExecuteReader())
			{
				while (reader.Read())
					Prices[reader.GetString(0)] = "$" + reader.GetInt32(1).ToString("0.00", CultureInfo.InvariantCulture);
			}
		}
	}

	public object Call(string method, object[] args)
	{
		switch (method)
		{
			case "billingInit":
				objectName_ = (string)args[0];
				Send("OnInitBillingOK", "OK");
				return null;

			case "billingInventoryCheck":
				var list = new List<Dictionary<string, string>>();
				foreach (string id in (string[])args[0])
					list.Add(new Dictionary<string, string> { { "id", id }, { "price", Prices.TryGetValue(id, out string price) ? price : DefaultPrice } });
				Send("OnInventoryCheckOk", JsonSerializer.Serialize(list));
				return null;

			case "billingPurchaseConsume":
				string productId = (string)args[0];
				string payload = (string)args[1];
				Purchases.Add(new Purchase { ProductId = productId, Payload = payload, Paid = PayPurchases });
				EngineHost.Device("store purchase dialog: " + productId + ": " + (PayPurchases ? "paid" : "cancelled"));
				if (!PayPurchases)
				{
					Send("BillingError", "BILLING_RESPONSE_RESULT_USER_CANCELED");
					return null;
				}
				int n = Purchases.Count;
				Send("BillingResult", JsonSerializer.Serialize(new Dictionary<string, object>
				{
					{ "orderId", "GPA.0000-0000-0000-" + n.ToString("00000") },
					{ "productId", productId },
					{ "developerPayload", payload },
					{ "purchaseToken", "token." + productId + "." + n },
				}));
				return null;
		}
		throw new MissingMethodException(ClassName, method);
	}

	static void Send(string method, string message)
	{
		pending_.Enqueue((method, message));
	}

	static void Deliver()
	{
		int count = pending_.Count;
		for (int i = 0; i < count; i++)
		{
			var m = pending_.Dequeue();
			AndroidJavaClass.UnitySendMessage(objectName_, m.method, m.message);
		}
	}
}
