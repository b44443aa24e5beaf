/*
 * Keeps one learner's progress in a lazily created shared instance, which loads
 * progress/student.dat when it is built and rewrites the whole file on every SaveProgress call.
 * The file is a fixed sequence of BinaryWriter values followed by four string-to-int tables, and
 * Load must read them in exactly the order SaveProgress writes them. Games read and change the
 * properties and then call SaveProgress, while GetReportHashtable flattens everything into
 * labelled strings for display. Drawings are stored beside the record as JPEG files, each with a
 * matching caption text file, and are listed and opened again by file name.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing;

namespace WallabyWay
{
	/// <summary>
	/// Holds the single progress record for the student, kept in memory and mirrored to
	/// progress/student.dat, plus the saved drawings folder under it.
	/// </summary>
	[Serializable]
public class ProgressReport
	{
		/// <summary>
		/// These are relative paths, so files land under the process's current directory;
		/// DRAWING_SAVE_DIR is always joined after PROGRESS_DIR.
		/// </summary>
		private volatile string PROGRESS_DIR = @"progress/";
		private volatile string DRAWING_SAVE_DIR = @"drawings/";

		private static volatile ProgressReport _instance;
		private Hashtable _progressHashtable;
		/// <summary>
		/// Field defaults apply when no saved file exists or when Load stops partway through.
		/// </summary>
		private int _numSightWords = 10;

		private int _sightwordsWPM = 0;
		private int _numPerfectSightwordQuiz = 0;

		private int _shapeLevel = 1;
		private int _shapesCorrectOnLevel = 0;

		private string _studentName;

		/// <summary>
		/// Keyed by word or shape name, with a count as each value; WriteHashtable casts every
		/// value to int, so entries must be stored as int.
		/// </summary>
		private Hashtable _sightwordsCorrect;
		private Hashtable _sightwordsWrong;
		private Hashtable _shapesCorrect;
		private Hashtable _shapesWrong;

		private int _maxNumber;
		private int _numPerfectNumberQuiz;
		private int _greaterThanCorrect = 0;
		private int _greaterThanWrong = 0;
		private int _lessThanCorrect = 0;
		private int _lessThanWrong = 0;
		private int _additionMax = 3;
		private int _equationPerMin = 0;

		/// <summary>
		/// The first call builds the instance, whose constructor loads the saved file at once;
		/// later calls return the same object.
		/// </summary>
		public static ProgressReport GetInstance()
		{
			if (_instance==null)
				_instance = new ProgressReport();
			return _instance;
		}

		public string StudentName { get { return _studentName; } set { _studentName = value; } }
		public int NumSightwords { get { return _numSightWords; } set { _numSightWords = value; } }
		public int SightwordsWPM { get { return _sightwordsWPM; } set { _sightwordsWPM = value; } }
		public int NumPerfectSightwordQuiz { get { return _numPerfectSightwordQuiz; } set { _numPerfectSightwordQuiz = value; } }
		public Hashtable SightwordsCorrect { get { return _sightwordsCorrect; } set { _sightwordsCorrect = value; } }
		public Hashtable SightwordsWrong { get { return _sightwordsWrong; } set { _sightwordsWrong = value; } }

		public int ShapeLevel { get { return _shapeLevel; } set { _shapeLevel = value; } }
		public int ShapesCorrectOnLevel { get { return _shapesCorrectOnLevel; } set { _shapesCorrectOnLevel = value; } }

		public Hashtable ShapesCorrect { get { return _shapesCorrect; } set { _shapesCorrect = value; } }
		public Hashtable ShapesWrong { get { return _shapesWrong; } set { _shapesWrong = value; } }

		public int MaxNumber { get { return _maxNumber; } set { _maxNumber = value; } }
		public int NumPerfectNumberQuiz { get { return _numPerfectNumberQuiz; } set { _numPerfectNumberQuiz = value; } }

		public int GreaterThanCorrect { get { return _greaterThanCorrect; } set { _greaterThanCorrect = value; } }
		public int GreaterThanWrong { get { return _greaterThanWrong; } set { _greaterThanWrong = value; } }
		public int LessThanCorrect { get { return _lessThanCorrect; } set { _lessThanCorrect = value; } }
		public int LessThanWrong { get { return _lessThanWrong; } set { _lessThanWrong = value; } }

		public int AdditionMax { get { return _additionMax; } set { _additionMax = value; } }

		public int EquationsPerMin { get { return _equationPerMin; } set { _equationPerMin = value; } }


		/// <summary>
		/// The tables are created before Load so ReadHashtable has tables to fill; if the file is
		/// missing or unreadable, Load logs the error and these defaults stay.
		/// </summary>
		public ProgressReport()
		{
			_progressHashtable = new Hashtable();

			SightwordsCorrect = new Hashtable();
			SightwordsWrong = new Hashtable();
			ShapesCorrect = new Hashtable();
			ShapesWrong = new Hashtable();

			StudentName = "<not set>";
			MaxNumber = 10;
			NumPerfectNumberQuiz = 0;
			Load(this);
		}

		/// <summary>
		/// Creates progress/ and then progress/drawings/ in that order, since the inner folder's
		/// path depends on the outer one.
		/// </summary>
		public bool SaveDrawing(Bitmap drawing, string caption)
		{
			bool dirExists = Directory.Exists(PROGRESS_DIR);
			if (!dirExists)
			{
				Directory.CreateDirectory(PROGRESS_DIR);
			}

			dirExists = Directory.Exists(PROGRESS_DIR+DRAWING_SAVE_DIR);
			if (!dirExists)
			{
				Directory.CreateDirectory(PROGRESS_DIR+DRAWING_SAVE_DIR);
			}

			DateTime d = DateTime.Now;
			// The file name has minute precision; a later drawing in the same minute gets a
			// number after it, so it does not overwrite the earlier image and caption.
			string dates = d.ToString("yyyyMMddHHmm");
			for (int n = 2; File.Exists(PROGRESS_DIR+DRAWING_SAVE_DIR+dates+".jpg"); n++)
				dates = d.ToString("yyyyMMddHHmm")+"_"+n;
			
			// Returns false if either the image or the caption cannot be written; an image saved
			// before a failed caption write stays on disk.
			try
			{
				drawing.Save(PROGRESS_DIR+DRAWING_SAVE_DIR+dates+".jpg", ImageFormat.Jpeg);
				File.WriteAllText(PROGRESS_DIR+DRAWING_SAVE_DIR+dates+".txt", caption);
			}
			catch (Exception e)
			{
Console.WriteLine(e);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Each call overwrites the same keys in one reused table, which is never cleared, so a
		/// word's entry stays once it has been added. The per-word tables are read through
		/// GetInstance rather than from this object.
		/// </summary>
		public System.Collections.Hashtable GetReportHashtable()
		{
			_progressHashtable["Sightwords - # Words"] = ""+NumSightwords;
			_progressHashtable["Sightwords - Words per Minute"] = ""+SightwordsWPM;

			_progressHashtable["Numbers - Max Number"] = ""+MaxNumber;
			_progressHashtable["Numbers - # Greater Than Correct"] = ""+GreaterThanCorrect;
			_progressHashtable["Numbers - # Greater Than Incorrect"] = ""+GreaterThanWrong;
			_progressHashtable["Numbers - # Less Than Correct"] = ""+LessThanCorrect;
			_progressHashtable["Numbers - # Less Than Incorrect"] = ""+LessThanWrong;

			Hashtable scorrect = ProgressReport.GetInstance().SightwordsCorrect;
			foreach (string key in scorrect.Keys)
			{
				_progressHashtable["Sightwords Correct - "+key] = ""+scorrect[key];
			}

			Hashtable swrong = ProgressReport.GetInstance().SightwordsWrong;
			foreach (string key in swrong.Keys)
			{
				_progressHashtable["Sightwords Wrong - "+key] = ""+swrong[key];
			}

			Hashtable shcorrect = ProgressReport.GetInstance().ShapesCorrect;
			foreach (string key in shcorrect.Keys)
			{
				_progressHashtable["Shapes Correct - "+key] = ""+shcorrect[key];
			}

			Hashtable shwrong = ProgressReport.GetInstance().ShapesWrong;
			foreach (string key in shwrong.Keys)
			{
				_progressHashtable["Shapes Wrong - "+key] = ""+shwrong[key];
			}
			_progressHashtable["Shapes - Level"] = ""+ShapeLevel;

			return _progressHashtable;
		}

		public string GetStudentName()
		{
			return StudentName;
		}

		/// <summary>
		/// File.Create replaces any earlier file, so every save writes the full record. A new field
		/// must be written here and read in Load at the same position, or every value after it is
		/// read out of alignment.
		/// </summary>
		public void SaveProgress()
		{
			try
			{
				Directory.CreateDirectory(PROGRESS_DIR);
				FileStream f = File.Create(PROGRESS_DIR+"student.dat");
				BinaryWriter br = new BinaryWriter(f);
				
				br.Write(StudentName);
				
				br.Write(NumSightwords);
				br.Write(SightwordsWPM);
				br.Write(NumPerfectSightwordQuiz);
				
				br.Write(ShapeLevel);
				br.Write(ShapesCorrectOnLevel);
				
				br.Write(MaxNumber);
				br.Write(NumPerfectNumberQuiz);
				br.Write(GreaterThanCorrect);
				br.Write(GreaterThanWrong);
				br.Write(LessThanCorrect);
				br.Write(LessThanWrong);
				br.Write(AdditionMax);
				br.Write(EquationsPerMin);
				
				WriteHashtable(br, SightwordsCorrect);
				WriteHashtable(br, SightwordsWrong);
				WriteHashtable(br, ShapesCorrect);
				WriteHashtable(br, ShapesWrong);
				
				br.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// The layout is the entry count, then for each entry the key as a length-prefixed string
		/// and the value as a 32-bit int.
		/// </summary>
		private void WriteHashtable(BinaryWriter br, Hashtable ht)
		{
			br.Write(ht.Keys.Count);
			foreach (string key in ht.Keys)
			{
				br.Write(key);
				br.Write((int)ht[key]);
			}
		}

		/// <summary>
		/// Adds into the given table instead of replacing it; if a key repeats, the last value read
		/// is kept.
		/// </summary>
		private void ReadHashtable(BinaryReader br, Hashtable ht)
		{
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string key = br.ReadString();
				ht[key] = br.ReadInt32();
			}
		}

		/// <summary>
		/// If the file is missing or ends early, the exception is logged; fields already read keep
		/// their loaded values and the rest keep their defaults.
		/// </summary>
		public static void Load(ProgressReport obj)
		{
			FileStream f = null;
			try
			{
				f = File.Open(obj.PROGRESS_DIR+"student.dat", FileMode.Open);
				BinaryReader br = new BinaryReader(f);
				
				obj.StudentName = br.ReadString();

				obj.NumSightwords = br.ReadInt32();
				obj.SightwordsWPM = br.ReadInt32();
				obj.NumPerfectSightwordQuiz = br.ReadInt32();

				obj.ShapeLevel = br.ReadInt32();
				obj.ShapesCorrectOnLevel = br.ReadInt32();

				obj.MaxNumber = br.ReadInt32();
				obj.NumPerfectNumberQuiz = br.ReadInt32();
				obj.GreaterThanCorrect = br.ReadInt32();
				obj.GreaterThanWrong = br.ReadInt32();
				obj.LessThanCorrect = br.ReadInt32();
				obj.LessThanWrong = br.ReadInt32();
				obj.AdditionMax = br.ReadInt32();
				obj.EquationsPerMin = br.ReadInt32();

				obj.ReadHashtable(br, obj.SightwordsCorrect);
				obj.ReadHashtable(br, obj.SightwordsWrong);
				obj.ReadHashtable(br, obj.ShapesCorrect);
				obj.ReadHashtable(br, obj.ShapesWrong);

				br.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
			finally
			{
				// A file cut short must not stay open, or later saves could not replace it.
				if (f != null)
					f.Close();
			}
		}


		public void GetDrawingThumbnails(ImageList imgList)
		{
			try
			{
				// Each image is added with its full path as the key. If the folder does not exist,
				// GetFiles throws and the list is left unchanged.
				string[] filelist = Directory.GetFiles(PROGRESS_DIR+DRAWING_SAVE_DIR, "*.jpg");
				for (int i = 0; i < filelist.Length; i++)
				{
					// The list gets a copy, so the file is released at once.
					using (Image img = Image.FromFile(filelist[i]))
						imgList.Images.Add(filelist[i], new Bitmap(img));
				}
			}
			catch (Exception)
			{
				// no drawings saved
			}
		}

		/// <summary>
		/// filename is relative to the drawings folder and must contain .jpg; the caption comes
		/// from the .txt file with the same base name, so name_2.jpg reads name_2.txt. Any failure,
		/// such as a missing caption file or a name without .jpg, returns null with an empty
		/// caption, and any image already loaded is disposed.
		/// </summary>
		public Image GetDrawing(string filename, out string caption)
		{
			Image img = null;
			try
			{
				img = Image.FromFile(PROGRESS_DIR+DRAWING_SAVE_DIR+filename);

				int findex = filename.LastIndexOf(".jpg");
				string captionFile = filename.Substring(0,findex)+".txt";
				StreamReader sr = File.OpenText(PROGRESS_DIR+DRAWING_SAVE_DIR+captionFile);
				caption = sr.ReadToEnd();
				sr.Close();

				return img;
			}
			catch (Exception)
			{
				if (img != null)
					img.Dispose();
				caption = "";
				return null;
			}
		}

	}
}
