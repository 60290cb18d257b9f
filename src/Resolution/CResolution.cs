using System;
using System.Windows.Forms;

namespace Resolution {

    public class CResolution{

        /// <summary>
        /// The constructor does the whole change and keeps no state; cx and cy become the new width
        /// and height.
        /// </summary>
        public CResolution(int cx, int cy)
        {  
            int intNewWidth;
            int intNewHeight;
            DEVMODE1 dm = new DEVMODE1();
            var currentResolution = Screen.PrimaryScreen;

		    dm.dmDeviceName = new String(new char[IntConstants.cvd(0)]);
		    dm.dmFormName = new String (new char[IntConstants.cvd(0)]);
		    // dmSize must hold the marshalled size of the struct before EnumDisplaySettings is
		    // called, or the call rejects it.
		    dm.dmSize = (short) System.Runtime.InteropServices.Marshal.SizeOf(dm);
		    // Starting from the current mode means only width and height change, and every other
		    // field keeps its present value.
		    if((NativeDisplay.EnumDisplaySettings(null, NativeDisplay.EnumCurrentSettings, ref dm))!=0)
		    {
 			    intNewWidth=cx;
 			    intNewHeight=cy;
			    dm.dmPelsWidth	= intNewWidth;
			    dm.dmPelsHeight = intNewHeight;
 			    int iRet = NativeDisplay.ChangeDisplaySettings(ref dm, IntConstants.cvd(1));

                // If the first call fails, the second call is never made, so the screen stays as
                // it was.
                if (iRet == NativeDisplay.ChangeFailed)
			    {
				    MessageBox.Show ( StringVault.GetString(9510) );
				    MessageBox.Show(StringVault.GetString(9543), StringVault.GetString(9616), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(3));
                }
			    else
			    {
				    iRet = NativeDisplay.ChangeDisplaySettings(ref dm, IntConstants.cvd(4)); 
				    switch(iRet)
				    {						    			
					    case NativeDisplay.ChangeSuccessful:
                            {
						    break;
					    }
					    default:
					    {
						    // Any result other than success lands here. The message shown depends
						    // on whether the result equals this value.
						    if (iRet == IntConstants.cvd(4))
						    {
							    MessageBox.Show(StringVault.GetString(9628), StringVault.GetString(9616), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(3));
						    }
						    else
						    {
							    MessageBox.Show(StringVault.GetString(9275), StringVault.GetString(9616), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(3));
						    }
						    break;
                        }
				    }
			    }
            }
        }

    }
}
