/*
 * Carries the response code, message and optional purchase from a billing call, set once in a
 * constructor and read through getters; a code of zero counts as success and any other code as
 * failure.
 */
using System;

public class BillingResult {
		private int _response;
		private String _message;
		private GooglePurchaseTemplate _purchase;

		/// <summary>
		/// Chains to the two-argument constructor, which sets the code and message, and then stores
		/// the purchase.
		/// </summary>
		public BillingResult(int code, string msg, GooglePurchaseTemplate p) : this(code, msg){
				_purchase = p;
		}
	
		public BillingResult(int code, string msg){
				_response = code;
				_message = msg;
		}

		public GooglePurchaseTemplate purchase{
				get{
						return _purchase;
				}
		}
		
		public int response{
				get{
						return _response;
				}
		}
		
		public string message{
				get{
						return _message;
				}
		}

		public bool isSuccess{
				get{
						return _response == 0;
				}
		}

		public bool isFailure {
				get {
						return !isSuccess;
				}
		}
}
