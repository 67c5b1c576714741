/*
 * Sets up Google Play in-app billing. OnEnable turns on plugin logging, initializes the plugin and
 * queries inventory for the three coin packs, and OnDisable unbinds the billing service.
 */
using UnityEngine;

namespace MonstaMosh.Model
{
    public class MonstaStoreKit
    {
        public const string PURCHASE_10_COINS = "bw10c";
        public const string PURCHASE_30_COINS = "bw30c";
        public const string PURCHASE_100_COINS = "bw100c";

        public void OnEnable()
        {
			GoogleIAB.enableLogging( true );
			GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );
			// The query lists the same product ids as the constants above, so a new pack needs
			// both a constant and an entry here.
			string[] skus = { PURCHASE_10_COINS, PURCHASE_30_COINS, PURCHASE_100_COINS };
			GoogleIAB.queryInventory( skus );
        }

        public void OnDisable()
        {
			GoogleIAB.unbindService();
        }
    }
}
