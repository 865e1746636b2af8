/*
 * Switches the manual-motion panel between jog mode and ordinary relative-move mode, driven by
 * checkBoxJogON, and releases the form's components on dispose. Turning jog on enables the jog
 * text box and STOP, turns the eight direction buttons tomato, and locks the Z, origin and touch
 * controls. Turning it off reverses each of these changes.
 */
using System;
using System.Drawing;

namespace SOLBENEX
{
    public partial class Form1
    {
        private void checkBoxJogON_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxJogON.Checked)
            {
                // The jog text box and STOP button only accept input while jog is on.
                textBoxJog.Enabled = true;
                buttonSTOP.Enabled = true;
                buttonSTOP.BackColor = Color.Tomato;
                
                buttonUp.BackColor = Color.Tomato;
                buttonL.BackColor = Color.Tomato;                
                buttonDL.BackColor = Color.Tomato;
                buttonDown.BackColor = Color.Tomato;
                buttonDR.BackColor = Color.Tomato;
                buttonR.BackColor = Color.Tomato;
                buttonUR.BackColor = Color.Tomato;
                buttonUL.BackColor = Color.Tomato;

                // The origin, Z-axis and touch controls are locked while jog is on, and unlocked
                // again in the else branch.
                buttonG92.Enabled = false;
                buttonG00X0Y0.Enabled = false;
                buttonUpZ.Enabled = false;
                buttonDownZ.Enabled = false;
                textBoxMoveLengthZ.Enabled = false;
                buttonTouch.Enabled = false;
                            

                // Each direction button's tooltip shows a $J=G91 jog pattern for its own direction
                // while jog is on.
                F1toolTip.SetToolTip(buttonUR, "$J=G91XnYn");
                F1toolTip.SetToolTip(buttonUp, "$J=G91Yn");
                F1toolTip.SetToolTip(buttonUL, "$J=G91X-nYn");
                F1toolTip.SetToolTip(buttonR, "$J=G91Xn");
                F1toolTip.SetToolTip(buttonL, "$J=G91X-n");
                F1toolTip.SetToolTip(buttonDR, "$J=G91XnY-n");
                F1toolTip.SetToolTip(buttonDown, "$J=G91Y-n");
                F1toolTip.SetToolTip(buttonDL, "$J=G91X-nY-n");
            }
            else
            {                
                // Every change made in the checked branch is undone here, so the two branches must
                // be edited together.
                textBoxJog.Enabled = false;
                buttonSTOP.Enabled = false;
                buttonSTOP.BackColor = Color.LightGray;
                
                buttonUp.BackColor = Color.Lime;
                buttonUL.BackColor = Color.Lime;
                buttonL.BackColor = Color.Lime;
                buttonDL.BackColor = Color.Lime;
                buttonDown.BackColor = Color.Lime;
                buttonDR.BackColor = Color.Lime;
                buttonR.BackColor = Color.Lime;
                buttonUR.BackColor = Color.Lime;                

                buttonG92.Enabled = true;
                buttonG00X0Y0.Enabled = true;
                buttonUpZ.Enabled = true;
                buttonDownZ.Enabled = true;
                textBoxMoveLengthZ.Enabled = true;
                buttonTouch.Enabled = true;

                // Off-mode tooltips describe the same eight directions as G91 relative moves made
                // with G00 or G01.
                F1toolTip.SetToolTip(buttonUR, "G91G00(G01)XnYn");
                F1toolTip.SetToolTip(buttonUp, "G91G00(G01)Yn");
                F1toolTip.SetToolTip(buttonUL, "G91G00(G01)X-nYn");
                F1toolTip.SetToolTip(buttonR, "G91G00(G01)Xn");
                F1toolTip.SetToolTip(buttonL, "G91G00(G01)X-n");
                F1toolTip.SetToolTip(buttonDR, "G91G00(G01)XnY-n");
                F1toolTip.SetToolTip(buttonDown, "G91G00(G01)Y-n");
                F1toolTip.SetToolTip(buttonDL, "G91G00(G01)X-nY-n");
            }
        }

        /// <summary>
        /// Des ressources utilisées sont nettoyées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose that has one; the base Form
            // cleanup runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
