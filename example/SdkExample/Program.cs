/*
 * Draws three small PNG scenes into a folder (the first argument, or "sdk-example" under the
 * current directory), builds the SDK objects around one shared RichTextBox, and runs the calls in
 * four groups, printing each call's result and the SDK's messages to the console. The BioFilter
 * calls read the library that getLibrary writes first. The trained BioFilter calls come after
 * training and the mode switch. The neural-net matches come after train(A). Each show call empties
 * the box, so every printed block holds only the messages of its own call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;

namespace SdkExample
{
	/// <summary>
	/// Runs the SDK calls the main window does not reach (signature libraries, BioFilter, the
	/// matching engine's diagnosis and the neural net) on images it draws into the given folder,
	/// and prints what each call returns and the text the SDK wrote.
	/// </summary>
	class Program
	{
		/// <summary>
		/// Every SDK object is given this box to write to; show reads it and clears it after each
		/// call.
		/// </summary>
		static RichTextBox box = new RichTextBox();

		static void Main(string[] args)
		{
			string dir = Path.GetFullPath(args.Length > 0 ? args[0] : "sdk-example");
			Directory.CreateDirectory(dir);
			// A and its shifted copy differ only by the ellipse moving 8 pixels right and 4 down,
			// while B changes both colours and the shape, so each matcher gets a near pair and a
			// far pair.
			string a = draw(dir, "sceneA.png", Color.White, Color.Red, 30, 30, 40, 40);
			string a2 = draw(dir, "sceneA_shifted.png", Color.White, Color.Red, 38, 34, 40, 40);
			string b = draw(dir, "sceneB.png", Color.Black, Color.Yellow, 10, 60, 80, 20);
			string[] images = { a, a2, b };
			// The signature library getLibrary writes here is the one the BioFilter 1:N, N:N and
			// training calls read back.
			string lib = Path.Combine(dir, "a1.txt");

			EntryPoint70 script = new EntryPoint70(box);
			BioFilter bioFilter = new BioFilter(script.signatureFilter, box);
			NeuralNet70 neuralNet = new NeuralNet70(box, script.imagePacket, script.reductionFilter,
				script.signatureFilter, bioFilter, script.neuralFilter);

			// job 14: signature libraries and the filter choice
			show("getSignatureFilterNames", string.Join(", ", script.signatureFilter.getSignatureFilterNames()));
			show("getLibrary", script.signatureFilter.getLibrary(images, lib));
			// Each array holds one value per image, in the same order as images, so all six arrays
			// must stay as long as images.
			show("getSegmentLibrary", script.signatureFilter.getSegmentLibrary(images, new string[] { "A", "A2", "B" },
				new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, new int[] { 60, 60, 60 }, new int[] { 60, 60, 60 },
				Path.Combine(dir, "a1_segments.txt")));

			// job 15: BioFilter
			show("BioFilter findMatch11(A, A shifted)", bioFilter.findMatch11(a, a2));
			show("BioFilter findMatch11(A, B)", bioFilter.findMatch11(a, b));
			show("BioFilter findMatch1N(A, library)", bioFilter.findMatch1N(a, lib, Path.Combine(dir, "b1.txt")));
			show("BioFilter findMatchNN", bioFilter.findMatchNN(lib, Path.Combine(dir, "nn.txt")));
			string matchList = Path.Combine(dir, "match.txt");
			// Each line names a pair of images by their IDs (file names without extension),
			// tab-separated, that training is told belong together.
			File.WriteAllText(matchList, "sceneA\tsceneA_shifted\r\n");
			show("BioFilter training", bioFilter.training(lib, matchList));
			// Mode 1 makes the findMatch11 calls below use what training learnt; without the
			// switch they would repeat the untrained scores.
			bioFilter.setBioFilterMode(1);
			show("BioFilter isTrained", bioFilter.isTrained());
			show("BioFilter findMatch11(A, A shifted), trained", bioFilter.findMatch11(a, a2));
			show("BioFilter findMatch11(A, B), trained", bioFilter.findMatch11(a, b));

			// job 16: the matching engine's 1:1 diagnosis
			MatchingEngineObject meo = new MatchingEngineObject(new MatchingEngine(box));
			ImageSignature sa = script.signatureFilter.getSignature(a);
			ImageSignature sb = script.signatureFilter.getSignature(b);
			// A against itself gives the baseline diagnosis to compare with A against B.
			show("match_1To1_Diagnosis(A, A)", meo.match_1To1_Diagnosis(sa, sa, 1));
			show("match_1To1_Diagnosis(A, B)", meo.match_1To1_Diagnosis(sa, sb, 1));

			// job 17: the neural net
			show("NeuralNet70 train(A)", neuralNet.train(a));
			show("NeuralNet70 findMatch11(A shifted)", neuralNet.findMatch11(a2));
			show("NeuralNet70 findMatch11(B)", neuralNet.findMatch11(b));
			show("NeuralNet70 findMatch1N", neuralNet.findMatch1N(images));
			show("NeuralNet70 findMatchNM", neuralNet.findMatchNM(new string[] { a }, images, Path.Combine(dir, "c1.txt")));
			// Selecting the default index before reading it back makes the printed name the
			// default one, whatever was set before.
			neuralNet.setNeuralNet(neuralNet.getNeuralNetDefaultIndex());
			show("NeuralNet70 setNeuralNet / getNeuralNet", neuralNet.getNeuralNet() + " of " + string.Join(", ", neuralNet.getNeuralNetNames()));
			Console.WriteLine("Files written to " + dir);
		}

		/// <summary>
		/// Draws a 100 x 100 bitmap filled with the ground colour and an ellipse inside the box at
		/// x, y of size w by h, saves it as PNG and returns the full path.
		/// </summary>
		static string draw(string dir, string name, Color ground, Color shape, int x, int y, int w, int h)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(100, 100))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(ground);
				using (Brush br = new SolidBrush(shape)) g.FillEllipse(br, x, y, w, h);
				bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			}
			return path;
		}

		static void show(string call, object result)
		{
			Results_1N r = result as Results_1N;
			// A Results_1N prints as its count plus its own text; any other value is joined to an
			// empty string, so a null result prints as nothing rather than throwing.
			Console.WriteLine("== " + call + ": " + (r != null ? r.getN() + " result(s)\n" + r.toString() : "" + result));
			// The trimmed messages get the "SDK:" prefix on each line so they stand apart from the
			// result lines.
			if (box.Text.Length > 0) Console.WriteLine("   SDK: " + box.Text.Trim().Replace("\n", "\n   SDK: "));
			box.Clear();
		}
	}
}
