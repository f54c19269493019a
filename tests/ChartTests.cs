/*
 * Tests how MainForm loads, draws and edits the chart, all on the same small tree read from a
 * temporary tab-indented file. The loading and deletion tests check depths, parents and angles
 * straight from the nodes. The drawing tests render the tree with MainForm.Rysuj into a 400x500
 * bitmap and sample pixels by polar position around the centre (200,250).
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace Prinetia.Tests
{
    public class ChartTests
    {
        // A 60 (A1 50 z dzieckiem A1a 50, potem A2 25), pusta linia, B 40 w kolorze #RRGGBB
        static Node Wczytaj()
        {
            string path = Path.GetTempFileName();
            // Each line is text;value;colour and leading tabs give the depth. The blank line must
            // yield no node, since the tests expect exactly five.
            File.WriteAllText(path, "A;60;Orange\n\tA1;50;Green\n\t\tA1a;50;Red\n\tA2;25;Purple\n\nB;40;#3366CC\n");
            return MainForm.Wczytaj(path);
        }

        static Color Piksel(Bitmap b, double angle, double r)
        {
            double rad = angle * Math.PI / 180;
            // Screen y grows downward, so angles run clockwise from the positive x axis. For
            // example, 90° at radius 20 samples (200,270).
            return b.GetPixel((int)(200 + Math.Cos(rad) * r), (int)(250 + Math.Sin(rad) * r));
        }

        static bool Ciemny(Bitmap b, int x0, int y0, int d)
        {
            for (int x = x0 - d; x <= x0 + d; x++)
                for (int y = y0 - d; y <= y0 + d; y++)
                {
                    Color c = b.GetPixel(x, y);
                    // Dark means nearly opaque with every channel below 80, as caption text and
                    // leader lines are drawn.
                    if (c.A > 200 && c.R < 80 && c.G < 80 && c.B < 80)
                        return true;
                }
            return false;
        }

        // kąt początkowy i rozszerzenie każdego węzła, z dokładnością do setnych stopnia
        static void Katy(float[] expected, params Node[] nodes)
        {
            for (int i = 0; i < nodes.Length; i++)
            {
                Assert.Equal(expected[2 * i], nodes[i].data.angleStart, 2);
                Assert.Equal(expected[2 * i + 1], nodes[i].data.angleAdd, 2);
            }
        }

        [Fact]
        public void LoadsTheTreeWithDepthsAndAnglesInsideTheParentSlice()
        {
            Node root = Wczytaj();
            Node a = root.childrens[0], a1 = a.childrens[0], a2 = a.childrens[1], b = root.childrens[1];
            Assert.Equal(new[] { "A", "A1", "A1a", "A2", "B" }, MainForm.Wezly(root).ConvertAll(n => n.data.text));
            Assert.Equal(new long[] { 0, 1, 2, 3, 2 }, new[] { root.Deep(), a.Deep(), a1.Deep(), a1.childrens[0].data.deep, a2.data.deep });
            Assert.Same(a, a2.parent);
            // Values act as percents of the parent's sweep: A gets 60% of 360 = 216, B starts at
            // 216 with 144, A1 gets 50% of 216 = 108, A1a gets 50% of 108 = 54, and A2 starts at
            // 108 with 54.
            Katy(new float[] { 0, 360, 0, 216, 216, 144, 0, 108, 0, 54, 108, 54 }, root, a, b, a1, a1.childrens[0], a2);
            Assert.Equal(Color.FromArgb(0x33, 0x66, 0xCC).ToArgb(), b.data.color.ToArgb());
        }

        [Fact]
        public void DrawsEachRingInItsColours()
        {
            using (Bitmap bitmap = MainForm.Rysuj(Wczytaj(), 400, 500))
            {
                // Radius 20 falls in the first ring, 52 in the second and 87 in the third.
                Assert.Equal(Color.Orange.ToArgb(), Piksel(bitmap, 30, 20).ToArgb());
                Assert.Equal(Color.FromArgb(0x33, 0x66, 0xCC).ToArgb(), Piksel(bitmap, 300, 20).ToArgb());
                Assert.Equal(Color.Green.ToArgb(), Piksel(bitmap, 80, 52).ToArgb());
                Assert.Equal(Color.Purple.ToArgb(), Piksel(bitmap, 140, 52).ToArgb());
                // 190° lies past A2's end at 162, and B has no children, so nothing is painted
                // there.
                Assert.Equal(0, Piksel(bitmap, 190, 52).A);
                Assert.Equal(Color.Red.ToArgb(), Piksel(bitmap, 10, 87).ToArgb());
                // A1a covers only 0..54.
                Assert.Equal(0, Piksel(bitmap, 70, 87).A);
            }
        }

        [Fact]
        public void PutsCaptionsOfLowerSlicesAtTheBottomAndOfUpperSlicesAtTheTop()
        {
            using (Bitmap bitmap = MainForm.Rysuj(Wczytaj(), 400, 500))
            {
                // B 216..360, środek 288 stopni - etykieta u góry, linia od środka pasma do 15% wysokości
                Assert.True(Ciemny(bitmap, 200, 50, 8));
                // Checks the leader line's midpoint: cos 288 ≈ 0.309 and sin 288 ≈ -0.951 give
                // about (202,154).
                Assert.True(Ciemny(bitmap, (int)((200 + Math.Cos(288 * Math.PI / 180) * 17.5 + 200) / 2), (int)((250 + Math.Sin(288 * Math.PI / 180) * 17.5 + 75) / 2), 1));
                // A i jej dzieci mają środki poniżej 180 stopni - etykiety na dole
                Assert.True(Ciemny(bitmap, 200, 450, 8));
            }
        }

        [Fact]
        public void DeletingAnInteractionMovesItsChildrenOneRingInAndRecomputesAngles()
        {
            Node root = Wczytaj();
            Node a = root.childrens[0], a1 = a.childrens[0], a1a = a1.childrens[0], a2 = a.childrens[1], b = root.childrens[1];
            MainForm.Usun(root, a);
            Assert.Equal(new[] { "A1", "A1a", "A2", "B" }, MainForm.Wezly(root).ConvertAll(n => n.data.text));
            Assert.Same(root, a1.parent);
            Assert.Same(root, a2.parent);
            Assert.Equal(new long[] { 1, 2, 1, 1 }, new[] { a1.data.deep, a1a.data.deep, a2.data.deep, b.data.deep });
            // With A gone, each child keeps its percent of the full 360. A1 gets 180, A1a gets 50%
            // of that = 90, A2 starts at 180 with 90, and B starts at 270 with 144.
            Katy(new float[] { 0, 180, 0, 90, 180, 90, 270, 144 }, a1, a1a, a2, b);
        }
    }
}
