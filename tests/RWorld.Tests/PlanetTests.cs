using System.Collections.Generic;
using GData;
using PData;
using Xunit;

namespace RWorld.Tests
{
    public class PlanetTests
    {
        static (uint Count, int Level) Draw(Planet planet, Point3d eye, Point3d target)
        {
            PData.PData.DrawCount = 0;
            planet.Draw(eye, target);
            return (PData.PData.DrawCount, PData.PData.MaxSecLvl);
        }

        [Fact]
        public void NearerEyeDrawsMoreTrianglesDownToTheLastLevel()
        {
            PABCSystemImplementation.PABCSystemImplementation.Initialize();
            GDataImplementation.GDataImplementation.ReadDesktopSize();
            using (WindowTests.NewWindow(() => { }, () => { }))
            {
                var earth = EData.EData.GetNewEarth();
                var centre = new Point3d(0, 0, 0);
                var far = Draw(earth, new Point3d(0, 0, 60000), centre);
                var middle = Draw(earth, new Point3d(0, 0, 9000), centre);
                var near = Draw(earth, new Point3d(0, 0, 3500), centre);
                Assert.Equal((8u, 0), far);
                Assert.True(far.Count < middle.Count && middle.Count < near.Count);
                Assert.Equal(5, near.Level);
            }
        }

        [Fact]
        public void TrianglesWhollyBehindTheViewAreLeftOut()
        {
            var earth = EData.EData.GetNewEarth();
            var all = Draw(earth, new Point3d(0, 0, 0), new Point3d(0, 0, 1));
            Assert.True(all.Count < 8 * 1024);
            for (var i = 0; i < earth.Drawn.Count; i += 3)
                Assert.True(earth.Drawn[i].Z >= 0 || earth.Drawn[i + 1].Z >= 0 || earth.Drawn[i + 2].Z >= 0);
        }

        [Fact]
        public unsafe void EveryMidpointLiesOnTheEllipsoidAndEachEdgeHasOne()
        {
            var earth = EData.EData.GetNewEarth();
            Draw(earth, new Point3d(0, 0, 3500), new Point3d(0, 0, 0));
            Assert.Same(earth.Corners[0].GetOrCreateMidpoint(earth.Corners[2]), earth.Corners[2].GetOrCreateMidpoint(earth.Corners[0]));
            var seen = new HashSet<Node>(earth.Corners);
            var queue = new Queue<Node>(earth.Corners);
            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                Assert.True(node.Data == earth.Data);
                Assert.Equal(1, node.nX * node.nX / (3000.0 * 3000) + node.nY * node.nY / (2700.0 * 2700) + node.nZ * node.nZ / (3000.0 * 3000), 9);
                foreach (var edge in node.Edges)
                {
                    Assert.Same(edge.Value, edge.Key.Edges[node]);
                    if (seen.Add(edge.Value)) queue.Enqueue(edge.Value);
                }
            }
            Assert.True(seen.Count > 100);
        }
    }
}
