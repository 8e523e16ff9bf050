/*
 * Serializes StorageDataBase for Easy Save 3. WriteObject stores three private fields through
 * WritePrivateField and ten public properties, each with its matching primitive type. ReadObject
 * walks the stored names, assigns each matching member and skips names it does not know. The
 * parameterless ReadObject builds a fresh instance and fills it through the same path. The array
 * type takes the element type's static Instance, so the element type must be constructed first.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Lists every member name WriteObject stores: the three private fields and the ten properties.
	/// </summary>
	[ES3PropertiesAttribute("m_GameLaunch", "m_IsTutorialFinished", "m_HighScore", "IsMusicMuted", "IsSFXMuted", "GiftTime", "IsNotificationAllowed", "Coins", "Diamonds", "IsVibrationOn", "GameLaunch", "IsTutorialFinished", "HighScore")]
	public class ES3Type_StorageDataBase : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor; stays null until an instance is created.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3Type_StorageDataBase() : base(typeof(StorageDataBase))
		{
			Instance = this;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (StorageDataBase)obj;
			// Private fields are written by name with no explicit type, unlike the properties
			// below.
			writer.WritePrivateField("m_GameLaunch", instance);
			writer.WritePrivateField("m_IsTutorialFinished", instance);
			writer.WritePrivateField("m_HighScore", instance);
			writer.WriteProperty("IsMusicMuted", instance.IsMusicMuted, ES3Type_bool.Instance);
			writer.WriteProperty("IsSFXMuted", instance.IsSFXMuted, ES3Type_bool.Instance);
			writer.WriteProperty("GiftTime", instance.GiftTime, ES3Type_DateTime.Instance);
			writer.WriteProperty("IsNotificationAllowed", instance.IsNotificationAllowed, ES3Type_bool.Instance);
			writer.WriteProperty("Coins", instance.Coins, ES3Type_int.Instance);
			writer.WriteProperty("Diamonds", instance.Diamonds, ES3Type_int.Instance);
			writer.WriteProperty("IsVibrationOn", instance.IsVibrationOn, ES3Type_bool.Instance);
			writer.WriteProperty("GameLaunch", instance.GameLaunch, ES3Type_int.Instance);
			writer.WriteProperty("IsTutorialFinished", instance.IsTutorialFinished, ES3Type_bool.Instance);
			writer.WriteProperty("HighScore", instance.HighScore, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (StorageDataBase)obj;
			// Only names present in the data are assigned, in the stored order rather than the
			// order of the cases.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "m_GameLaunch":
						reader.SetPrivateField("m_GameLaunch", reader.Read<System.Int32>(), instance);
						break;
					case "m_IsTutorialFinished":
						reader.SetPrivateField("m_IsTutorialFinished", reader.Read<System.Boolean>(), instance);
						break;
					case "m_HighScore":
						reader.SetPrivateField("m_HighScore", reader.Read<System.Single>(), instance);
						break;
					case "IsMusicMuted":
						instance.IsMusicMuted = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsSFXMuted":
						instance.IsSFXMuted = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "GiftTime":
						instance.GiftTime = reader.Read<System.DateTime>(ES3Type_DateTime.Instance);
						break;
					case "IsNotificationAllowed":
						instance.IsNotificationAllowed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Coins":
						instance.Coins = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Diamonds":
						instance.Diamonds = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsVibrationOn":
						instance.IsVibrationOn = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "GameLaunch":
						instance.GameLaunch = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsTutorialFinished":
						instance.IsTutorialFinished = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HighScore":
						instance.HighScore = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					// Unknown names are skipped so the reader moves past their value to the next
					// entry.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starts from the default constructor, so members absent from the data keep their
			// constructor values.
			var instance = new StorageDataBase();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_StorageDataBaseArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3Type_StorageDataBase.Instance as the element type; if that type has not been
		/// constructed yet, this is null.
		/// </summary>
		public ES3Type_StorageDataBaseArray() : base(typeof(StorageDataBase[]), ES3Type_StorageDataBase.Instance)
		{
			Instance = this;
		}
	}
}
