using System;
using System.Drawing;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.NeuralNet70
{
	/// <summary>
	/// Drives the search: each image is reduced to its normalization grid, searched with the
	/// trained net, and gives one Results_1N record with its path, name, ID, score and place.
	/// </summary>
	class abmNeuralLayerSearch
	{
		private NeuralNetLayer p;

		public abmNeuralLayerSearch(NeuralNetLayer p1)
		{
			p = p1;
		}

		internal Results_1N.Results_1N findMatch11(Bitmap img)
		{
			Results_1N.Results_1N r = new Results_1N.Results_1N();
			search(img, "", "", "", r);
			return r;
		}

		internal Results_1N.Results_1N findMatch11(String path)
		{
			Results_1N.Results_1N r = new Results_1N.Results_1N();
			searchFile(path, r);
			return r;
		}

		/// <summary>
		/// One record for each image that can be read, in the order of the list.
		/// </summary>
		internal Results_1N.Results_1N findMatch1N(String[] fileList)
		{
			Results_1N.Results_1N r = new Results_1N.Results_1N();
			for (int i = 0; i < fileList.Length; i++)
			{
				searchFile(fileList[i], r);
			}
			return r;
		}

		private bool searchFile(String path, Results_1N.Results_1N r)
		{
			Bitmap img = p.loadImage(path);
			if (img == null)
			{
				return false;
			}
			String name = p.f.getFileName(path);
			return search(img, p.f.getDirectory(path), name, p.f.getIDFromFileName(name), r);
		}

		/// <summary>
		/// The place is reset first, because the interface writes only the score when nothing is
		/// found.
		/// </summary>
		private bool search(Bitmap img, String path, String name, String id, Results_1N.Results_1N r)
		{
			if (p.abmnlt.getImage(img, 0) == false)
			{
				return false;
			}
			p.currentPath = path;
			p.currentName = name;
			p.currentID = id;
			p.currentScore = "0";
			p.currentX = "0";
			p.currentY = "0";
			p.currentW = "0";
			p.currentH = "0";
			p.currentR = "0";
			p.abmInterface.datagenSeg(6, 1, p.imagePacket.normalization, p.imagePacket.normalizationH, p.imagePacket.normalizationW);
			r.addImagePath(p.currentPath);
			r.addImageName(p.currentName);
			r.addImageID(p.currentID);
			r.addScore(p.currentScore);
			r.addX(p.currentX);
			r.addY(p.currentY);
			r.addW(p.currentW);
			r.addH(p.currentH);
			return true;
		}
	}
}
