using System;
using Xunit;
using Peldador.TransApplet70.ImageSignature70;

namespace VideoFinder70.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void SignatureRecordHoldsItsFields()
		{
			ImageSignature s = new ImageSignature();
			s.setImagePath("/a/"); s.setImageName("b.png"); s.setID("b");
			s.setSignature(new int[] { 1, 2 });
			Assert.Equal("/a/\tb.png\tb\t0\t0\t0\t0\t1\t2", s.toString());
		}
	}
}
