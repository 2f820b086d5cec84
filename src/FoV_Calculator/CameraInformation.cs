/*
 * Holds camera specifications and loads them from a SQLite database into a list. CameraInfoDB's
 * constructor calls LoadDB. LoadDB rebuilds the list with a placeholder "Others" camera first and
 * selects it. It then appends one CameraInfo per row of the Camera table, in the query's order. If
 * opening or reading the database throws, the error is only traced, so the list keeps whatever was
 * added before the failure, at least the placeholder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.Data.SQLite;

namespace FoV_Calculator
{
	public class CameraInfo
	{
		private CameraType m_Type;
		private string m_Category;
		private string m_Model;
		private string m_LensSize;
		private double m_Width;
		private double m_Height;
		private double m_FocalMin;
		private double m_FocalMax;
		private string m_MegaPixel;
		private string m_IspVersion;
		private Boolean m_Distortion;

		public CameraType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		public string Category
		{
			get { return m_Category; }
			set { m_Category = value; }
		}
		public string Model
		{
			get { return m_Model; }
			set { m_Model = value; }
		}
		public string LensSize
		{
			get { return m_LensSize; }
			set { m_LensSize = value; }
		}
		public double Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}
		public double Height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}
		public double FocalMin
		{
			get { return m_FocalMin; }
			set { m_FocalMin = value; }
		}
		public double FocalMax
		{
			get { return m_FocalMax; }
			set { m_FocalMax = value; }
		}
		public string MegaPixel
		{
			get { return m_MegaPixel; }
			set { m_MegaPixel = value; }
		}
		public string IspVersion
		{
			get { return m_IspVersion; }
			set { m_IspVersion = value; }
		}
		public Boolean Distortion
		{
			get { return m_Distortion; }
			set { m_Distortion = value; }
		}

		/// <summary>
		/// Used for each database row; LoadDB overwrites Type, Model and LensSize, and Category
		/// stays null until set.
		/// </summary>
		public CameraInfo()
		{
			Type = CameraType.Others;
			Model = "Others";
			LensSize = "1/2\"";
		}

		/// <summary>
		/// For any type other than Others, Model, LensSize and Category are left null.
		/// </summary>
		public CameraInfo(CameraType type)
		{
			Type = type;

			if (Type == CameraType.Others)
			{ 
				LensSize = "1/2\""; 
				Model = "Others";
			}
		}

		public CameraInfo(CameraType type, string category)
		{
			Type = type;
			Category = category;

			if (Type == CameraType.Others)
			{
				LensSize = "1/2\"";
				Model = "Others";
			}
		}
	}

	public class CameraInfoDB
	{
		private List<CameraInfo> m_CameraList;
		private CameraInfo m_SelectedCamera;
		public List<CameraInfo> CameraList
		{
			get { return m_CameraList; }
			private set { m_CameraList = value; }
		}
		public CameraInfo SelectedCamera
		{
			get { return m_SelectedCamera; }
			set { m_SelectedCamera = value; }
		}
		public CameraInfoDB()
		{
			LoadDB();
		}

		/// <summary>
		/// Calling this again replaces the list and resets SelectedCamera to the new placeholder,
		/// so entries from an earlier load are no longer in CameraList.
		/// </summary>
		public void LoadDB()
		{
			CameraList = new List<CameraInfo>();
			CameraList.Add(new CameraInfo(CameraType.Others));
			SelectedCamera = CameraList[0];

			try
			{
				using SQLiteConnection dbConnection = new SQLiteConnection("Data Source=CameraInfo.db");
				dbConnection.Open();

				using SQLiteCommand sqlCmd = new SQLiteCommand(dbConnection);
				// substr is 1-based, so for a model "AB1C2345" the sort compares "1" ascending,
				// then "2345" descending, after N_A descending and CamType ascending.
				sqlCmd.CommandText = "SELECT * FROM Camera ORDER BY N_A DESC, CamType ASC, substr(Model, 3,1) ASC, substr(Model, 5,4) DESC";
				using SQLiteDataReader dbReader = sqlCmd.ExecuteReader();
				while (dbReader.Read())
				{
					CameraInfo camera = new CameraInfo();
					camera.Model = dbReader.GetString(dbReader.GetOrdinal("Model"));
					camera.LensSize = dbReader.GetString(dbReader.GetOrdinal("LensSize"));
					// The column is read as a single-precision float and widened to double.
					camera.Width = dbReader.GetFloat(dbReader.GetOrdinal("Width"));
					camera.Height = dbReader.GetFloat(dbReader.GetOrdinal("Height"));
					camera.FocalMin = dbReader.GetFloat(dbReader.GetOrdinal("FocalMin"));
					camera.FocalMax = dbReader.GetFloat(dbReader.GetOrdinal("FocalMax"));
					camera.MegaPixel = dbReader.GetString(dbReader.GetOrdinal("MegaPixel"));
					camera.Category = dbReader.GetString(dbReader.GetOrdinal("CamType"));
					string NetworkAnalog = dbReader.GetString(dbReader.GetOrdinal("N_A"));
					// Any N_A value other than exactly "N", including lowercase "n", gives
					// AnalogCamera.
					if (NetworkAnalog == "N")
						camera.Type = CameraType.NetworkCamera;
					else
						camera.Type = CameraType.AnalogCamera;
					camera.IspVersion = dbReader.GetString(dbReader.GetOrdinal("IspVersion"));
					camera.Distortion = Convert.ToBoolean(dbReader["Distortion"]);
					// A row that throws while being read is never added, because Add comes after
					// every field is read.
					CameraList.Add(camera);
				}
				dbReader.Close();
				dbConnection.Close();
			}
			catch (Exception e)
			{
				Trace.WriteLine("DB exception error : " + e);
			}
		}
	}
}
