using System;



namespace millikan
{
    class Program
    {
        static void Main(string[] args)
        {

            Console.WriteLine("<本程序适用于密立根油滴实验的数据处理>");
            Console.WriteLine("程序中所用的下落距离l为2.0mm");
            Console.WriteLine("适用于科大奥锐仿真实验中的密立根油滴实验");
            Console.WriteLine("-----------------");
            int i = 1;
            while (i >= 1)
            {
                // Non-numeric input throws FormatException. The catch prints its message and the
                // loop asks again.
                try
                {

                    Console.WriteLine("请输入平衡电压V：");
                    string line = Console.ReadLine();
                    // At the end of the input there is no next drop, so the program ends.
                    if (line == null) return;
                    double v = Convert.ToDouble(line);
                    Console.WriteLine("请输入下落时间t：");
                    line = Console.ReadLine();
                    if (line == null) return;
                    double t = Convert.ToDouble(line);
                    // Correction factor from the fall time. For example, t = 16 gives correction = 0.0196
                    // × 4 = 0.0784, so correctedTime = 16 × 1.0784 = 17.2544.
                    double correction = 0.0196 * Math.Pow(t, 0.5);
                    double chargeConstant = 1.43E-14;
                    double correctedTime = t * (1 + correction);
                    double correctedTimePower = Math.Pow(correctedTime, 1.5);
                    double denominator = correctedTimePower * v;

                    double q = chargeConstant / denominator;
                    double exactN = q / 1.602E-19;
                    double nTwoDecimals = Math.Round(exactN, 2);
                    // Math.Round rounds a .5 value up, away from zero. Convert.ToInt16 throws
                    // OverflowException outside the short range, and the catch below handles that.
                    int n = Convert.ToInt16(Math.Round(nTwoDecimals, MidpointRounding.AwayFromZero));
                    // When n is 0, this double division gives Infinity or NaN rather than
                    // throwing.
                    double elementaryCharge = q / n;
                    Console.WriteLine("计算所得电量q为：");
                    Console.WriteLine(q);
                    Console.WriteLine("计算所得电荷数n为：");
                    Console.WriteLine(nTwoDecimals);
                    Console.WriteLine("n四舍五入得：");
                    Console.WriteLine(n);
                    Console.WriteLine("逆向推导基本电荷e：");
                    Console.WriteLine(elementaryCharge);
                    Console.WriteLine("-----进行下一次运算-----");

                }
                catch (Exception e)
                {
                    Console.WriteLine("这里" + e.Message);
                }
                i++;
            }
        }
    }



}
