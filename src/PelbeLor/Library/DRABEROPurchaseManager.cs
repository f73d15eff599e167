using UnityEngine;
using System;
using System.Collections.Generic;

using PelbeLor.Library.Unity;

namespace PelbeLor.Library
{
	/// <summary>
	/// Buys and restores products through the app store and tells each product's callbacks.
	/// </summary>
	public class DRABEROPurchaseManager : TMonoSingleton<DRABEROPurchaseManager>
	{
		HashSet<string> m_purchasedSet = new HashSet<string>();
		Dictionary<string, List<Action<string, bool>>> m_callbackMap = new Dictionary<string, List<Action<string, bool>>>();
		bool m_isOnPurchase = false;

		/// <summary>
		/// True from Purchase until the store answers.
		/// </summary>
		public bool IsOnPurchase
		{
			get { return m_isOnPurchase; }
		}

		/// <summary>
		/// True only for a product that the store reported bought or restored.
		/// </summary>
		public bool IsPurchased( string productId)
		{
			return m_purchasedSet.Contains( productId);
		}

		public void AddPurchaseProductCallBackFunc( string productId, Action<string, bool> callback)
		{
			if( false == m_callbackMap.ContainsKey( productId))
			{
				m_callbackMap[ productId] = new List<Action<string, bool>>();
			}
			m_callbackMap[ productId].Add( callback);
		}

		public void Purchase( string productId)
		{
			m_isOnPurchase = true;
			AppStore.Purchase( productId, onPurchaseAnswered);
		}

		public void RestoreCompletedTransactions()
		{
			AppStore.Restore( ( productId) => onPurchased( productId, true));
		}

		void onPurchaseAnswered( string productId, bool isSuccess)
		{
			m_isOnPurchase = false;
			onPurchased( productId, isSuccess);
		}

		void onPurchased( string productId, bool isSuccess)
		{
			if( true == isSuccess)
			{
				m_purchasedSet.Add( productId);
			}
			if( true == m_callbackMap.ContainsKey( productId))
			{
				m_callbackMap[ productId].ForEach( ( x) => x( productId, isSuccess));
			}
		}
	}
}
