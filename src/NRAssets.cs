using System;
using System.Collections.Generic;

using Soomla.Store;

public class NRAssets : IStoreAssets {
	
	/// <summary>
	/// These values must stay equal to the item ids passed to the currencies below.
	/// </summary>
	public const String CREDIT_ITEM_ID    = "credit";
	public const String MEDKIT_ITEM_ID    = "medkit";

    
    public static VirtualCurrency CREDIT = new VirtualCurrency(
		"Credit",									// name
		"",											// description
		"credit"									// item id
	);
    
    public static VirtualCurrency MEDKIT = new VirtualCurrency(
		"Medkit",									// name
		"",											// description
		"medkit"									// item id
	);



    public const string gold_pack_100_PRODUCT_ID = "gold_pack_100";
    /// <summary>
    /// This pack credits the currency with item id "medkit", so it fills MEDKIT, not CREDIT. Each
    /// pack's currency id must match the item id of a currency returned by GetCurrencies.
    /// </summary>
    public static VirtualCurrencyPack gold_pack_100 = new VirtualCurrencyPack(
        "100 Gold Pack",                                                      //name
        "100 Gold Pack",                                                      //description
        "gold_pack_100",                                                 //item id
        100,                                                                //number of currencies in the pack
        "medkit",                                                            //the currency associated with this pack
        new PurchaseWithMarket("gold_pack_100", 125.0)
    );

    

    public const string gem_pack_10_PRODUCT_ID = "gem_pack_10";
    /// <summary>
    /// Every gem pack costs 12.5 per unit, for example 125.0 / 10 and 12500.0 / 1000, so larger
    /// packs give no discount.
    /// </summary>
    public static VirtualCurrencyPack gem_pack_10 = new VirtualCurrencyPack(
        "10 Gem Pack",                                                      //name
        "10 Gem Pack",                                                      //description
        "gem_pack_10",                                                 //item id
        10,                                                                //number of currencies in the pack
        "credit",                                                            //the currency associated with this pack
        new PurchaseWithMarket("gem_pack_10", 125.0)
    );

    public const string gem_pack_50_PRODUCT_ID = "gem_pack_50";
    public static VirtualCurrencyPack gem_pack_50 = new VirtualCurrencyPack(
        "50 Gem Pack",                                                      //name
        "50 Gem Pack",                                                      //description
        "gem_pack_50",                                                 //item id
        50,                                                                //number of currencies in the pack
        "credit",                                                            //the currency associated with this pack
        new PurchaseWithMarket("gem_pack_50", 625.0)
    );

    public const string gem_pack_250_PRODUCT_ID = "gem_pack_250";
    public static VirtualCurrencyPack gem_pack_250 = new VirtualCurrencyPack(
        "250 Gem Pack",                                                      //name
        "250 Gem Pack",                                                      //description
        "gem_pack_250",                                                 //item id
        250,                                                                //number of currencies in the pack
        "credit",                                                            //the currency associated with this pack
        new PurchaseWithMarket("gem_pack_250", 3125.0)
    );

    public const string gem_pack_1000_PRODUCT_ID = "gem_pack_1000";
    public static VirtualCurrencyPack gem_pack_1000 = new VirtualCurrencyPack(
        "1000 Gem Pack",                                                      //name
        "1000 Gem Pack",                                                      //description
        "gem_pack_1000",                                                 //item id
        1000,                                                                //number of currencies in the pack
        "credit",                                                            //the currency associated with this pack
        new PurchaseWithMarket("gem_pack_1000", 12500.0)
    );


	
	
	
	/// <summary>
	/// These product id constants hold the same strings as the pack item ids, so the category lists
	/// the packs by item id.
	/// </summary>
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(

			"General", new List<string>(new String[] { gold_pack_100_PRODUCT_ID, gem_pack_10_PRODUCT_ID, gem_pack_50_PRODUCT_ID, gem_pack_250_PRODUCT_ID, gem_pack_1000_PRODUCT_ID })
	);
 
	#region IStoreAssets implementation
	/// <summary>
	/// Soomla keeps the catalogue metadata stored on the device. Raise this number whenever the
	/// catalogue changes so the stored copy is replaced.
	/// </summary>
	public int GetVersion ()
	{
		return 0;
	}

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[]{CREDIT,MEDKIT};
	}

	public VirtualGood[] GetGoods ()
	{
		// This returns an empty array, not null, because the store has no goods apart from
		// currency packs.
		return new VirtualGood[]{};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		return new VirtualCurrencyPack[]{ gold_pack_100, gem_pack_10, gem_pack_50, gem_pack_250, gem_pack_1000 };
	}

	public VirtualCategory[] GetCategories ()
	{
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}
	#endregion

}
