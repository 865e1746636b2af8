using OpenTK.Graphics.OpenGL;
using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using System.Windows;
using Microsoft.VisualBasic.Devices;
using Microsoft.SqlServer.Server;
using System.Linq;

namespace SOLBENEX {
	public partial class Form1 : Form	{
	}
}
