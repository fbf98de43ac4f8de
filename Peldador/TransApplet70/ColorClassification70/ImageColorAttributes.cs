/*
 * Wraps the lower-level attribute class. setData passes the three channel arrays to the shared
 * computing object, which computes the attributes at once. getTemplate then reads them back as one
 * integer vector in theBioFilter order.
 */
namespace Peldador.TransApplet70.ColorClassification70 {
    internal class ImageColorAttributes : ImageColorAttributesLow {

        public ImageColorAttributes(ColorClassification a1) : base(a1) {
        }

        public void setData(int[] pixelsR, int[] pixelsG, int[] pixelsB) {
            this.imageColorAttributesComputing.setData(pixelsR, pixelsG, pixelsB);
        } // end setData

        public int[] getTemplate() {
            int theSize      = this.theBioFilter.Length;
            int[] paraResult = new int[theSize];

            try {
                for (int i = 0; i < theSize; i++) {
                    paraResult[i] = getTemplateElement(this.theBioFilter[i]);
                } // end for
            }     // end try
            catch (System.Exception ee) {
                // An exception ends the loop, so every slot after the failing one keeps its
                // default 0 in the returned array.
                a.appendText(ee.ToString() + "\n");
            } // end catch

            return paraResult;
        } // end getTemplate
    }     // end ImageColor Attributes
} // end namespace
