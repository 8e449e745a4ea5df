/*
 * Holds the plain text fields of one product, including its price in micros.
 */
using UnityEngine;

public class GoogleProductTemplate {
		public string SKU;
		public string price;
		public string title;
		public string description;
		public string priceAmountMicros;
		public string priceCurrencyCode;
}
