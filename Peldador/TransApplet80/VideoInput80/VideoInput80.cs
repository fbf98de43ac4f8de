using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Peldador.TransApplet80.VideoInput80
{
	/// <summary>
	/// A video player's input: opens a clip and gives the frame at a time in seconds. The length
	/// comes from ffprobe; each frame is extracted by ffmpeg into the images folder, into a file
	/// named after the work name, and read back as a new Bitmap.
	/// </summary>
	public class VideoInput80
	{
		/// <summary>
		/// Players that share the images folder and work name write the same frame file, so one
		/// frame is extracted and read at a time.
		/// </summary>
		static readonly object frameLock = new object();

		string workName = "tmp";
		string videoFile = "";
		bool status = false;
		string message = "";
		float length = 0;
		float start = 0;
		float end = 0;
		float step = 1;
		string imagesDir = Path.Combine(Path.GetTempPath(), "VideoInput80_" + Process.GetCurrentProcess().Id);

		public VideoInput80()
		{
		}

		/// <summary>
		/// The work name ("tmp1", "tmp2") keeps this player's frame file apart from the others'.
		/// </summary>
		public VideoInput80(string workName1)
		{
			workName = workName1;
		}

		/// <summary>
		/// Opens the clip: the status is true when ffprobe gives it a length above 0, else false
		/// with the reason in getMessage(). The clip is sampled to its own end: an end set before
		/// is dropped, since an end copied from another player is that player's clip length.
		/// </summary>
		public void setVideoFile(string path)
		{
			videoFile = path;
			status = false;
			length = 0;
			end = 0;
			string output;
			string error;
			try
			{
				if (!run("ffprobe", "-v error -show_entries format=duration -of default=noprint_wrappers=1:nokey=1 "
					+ quote(path), out output, out error))
				{
					message = "Video file cannot be opened: " + path + "\n" + error;
					return;
				}
			}
			catch (Exception e)
			{
				message = "ffprobe fails on " + path + ": " + e.Message + "\n";
				return;
			}
			float f;
			if (!float.TryParse(output.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f) || !(f > 0))
			{
				message = "Video file has no length: " + path + "\n" + error;
				return;
			}
			length = f;
			status = true;
			message = "";
		}

		public string getVideoFile()
		{
			return videoFile;
		}

		public bool getVideoFileStatus()
		{
			return status;
		}

		public string getMessage()
		{
			return message;
		}

		/// <summary>
		/// The clip's length in seconds, with its fraction; 0 when no clip is open.
		/// </summary>
		public float getNumberOfSeconds()
		{
			return length;
		}

		public float getSeconds_Start()
		{
			return start;
		}

		public void setSeconds_Start(float s)
		{
			start = s;
		}

		/// <summary>
		/// The end set for the open clip, at most its length; the clip's length when none is set
		/// (an end of 0 or less, as after setVideoFile).
		/// </summary>
		public float getSeconds_End()
		{
			if (end > 0 && end < length) return end;
			return length;
		}

		public void setSeconds_End(float s)
		{
			end = s;
		}

		public float getSeconds_Step()
		{
			return step;
		}

		public void setSeconds_Step(float s)
		{
			step = s;
		}

		public string getVideoToImagesDir()
		{
			return imagesDir;
		}

		public void setVideoToImagesDir(string d)
		{
			imagesDir = d;
		}

		/// <summary>
		/// The frame at the given second as a new full-size Bitmap that holds no file open; the
		/// caller disposes it. When nothing is found at the time (the length itself, for example),
		/// the last frame of the clip is given. Null with a message on failure.
		/// </summary>
		public Bitmap getBitmap(float seconds)
		{
			if (!status)
			{
				message = "No video file is open.\n";
				return null;
			}
			try
			{
				lock (frameLock)
				{
					Directory.CreateDirectory(imagesDir);
					string frameFile = Path.Combine(imagesDir, workName + ".bmp");
					File.Delete(frameFile);
					string input = quote(videoFile);
					string output = " -update 1 -y " + quote(frameFile);
					string text;
					string error;
					run("ffmpeg", "-nostdin -v error -ss " + seconds.ToString("0.######", CultureInfo.InvariantCulture)
						+ " -i " + input + " -frames:v 1" + output, out text, out error);
					if (!File.Exists(frameFile))
					{
						// A time at or just before the end seeks past the last frame: the last
						// second is decoded and its final frame kept.
						run("ffmpeg", "-nostdin -v error -sseof -1 -i " + input + output, out text, out error);
					}
					if (!File.Exists(frameFile))
					{
						message = "No frame at " + seconds + " seconds of " + videoFile + "\n" + error;
						return null;
					}
					using (Bitmap b = new Bitmap(frameFile.Replace('\\', '/')))
					{
						return new Bitmap(b);
					}
				}
			}
			catch (Exception e)
			{
				message = "Frame at " + seconds + " seconds fails: " + e.Message + "\n";
				return null;
			}
		}

		/// <summary>
		/// The path in double quotes, written with '/' for ffmpeg.
		/// </summary>
		private static string quote(string path)
		{
			return "\"" + path.Replace('\\', '/') + "\"";
		}

		/// <summary>
		/// Runs an outside program and waits for it; true when it exits with 0.
		/// </summary>
		private static bool run(string program, string arguments, out string output, out string error)
		{
			ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			using (Process p = Process.Start(psi))
			{
				System.Threading.Tasks.Task<string> errorRead = p.StandardError.ReadToEndAsync();
				output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				error = errorRead.Result;
				return p.ExitCode == 0;
			}
		}
	}
}
