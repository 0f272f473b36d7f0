using System;
using System.Collections;

namespace Agilent.ECMAPI
{
	internal class FriendAssembly
	{
		private string m_token;

		internal string Token 
		{ 
			get 
			{ 
				return m_token; 
			} 
			set 
			{ 
				m_token = value; 
			} 
		}

		internal FriendAssembly(string token)
		{
			m_token = token;
		}
	}

	// Friend accessible assemblies
	internal sealed class FriendAssemblies : CollectionBase
	{
		public static FriendAssemblies Instance
		{
			get
			{
				return Nested.instance; 
			}
		} 

		/// <summary>
		/// This is the only token registered by the constructor. Every CustomSet_ method accepts
		/// exactly this value, compared without regard to case.
		/// </summary>
		private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";

		public FriendAssemblies()
		{
			FriendAssembly fa = new FriendAssembly(m_magic);
			this.Add(fa);
		}

		// Friend accessible assemblies
		//		Special tokens for accessing internal but not exported methods
		//		of tagged classes.  Base accessibility is protected.  Any
		//		assembly that wishes can access these methods.  We just
		//		secure access to those methods by forcing the caller to be able
		//		to enter the secret token.  This acts like private, which the
		//		class itself can get to.  To our assembly.  Untrusted callers
		//		won't have access, regardless.

		internal void Add(FriendAssembly item)
		{
			List.Add(item);
		}

		internal void Remove(FriendAssembly item) 
		{
			List.Remove(item);
		}

		internal FriendAssembly this[int index] 
		{
			get 
			{ 
				return (FriendAssembly)List[index]; 
			}
			set 
			{ 
				List[index] = value; 
			}
		}

		internal FriendAssembly FindByToken(string token)
		{
			foreach(FriendAssembly fa in this)
			{
				// Both sides are upper-cased, so tokens match regardless of case. A null token
				// throws NullReferenceException instead of returning null.
				if(fa.Token.ToUpper() == token.ToUpper())
				{
					return fa;
				}
			}
			return null;
		}
		internal bool Contains(string token)
		{
			if(FindByToken(token) == null)
				return false;
			else
				return true;
		}
		/// <summary>
		/// The nested holder delays creating the singleton until Instance is first read, and the
		/// CLR's static initialisation makes that creation happen only once.
		/// </summary>
		private class Nested 
		{
			internal static readonly FriendAssemblies instance = new FriendAssemblies();
		} 
	}
}
