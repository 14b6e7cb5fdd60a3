namespace Kiosco
{
    /// <summary>The company that orders: its discounts, VAT and the data its orders are sent with.</summary>
    public class E_Empresa
    {
        public double Dto1 { get; set; }
        public double Dto2 { get; set; }
        public double IVA { get; set; }
        public string RazonSocial { get; set; }
        /// <summary>The company's e-mail.</summary>
        public string Fantasia { get; set; }
        /// <summary>The client number.</summary>
        public string Cuit { get; set; }
        /// <summary>1: orders go to Gral Pico; otherwise to M.D.P.</summary>
        public int MPP { get; set; }
    }

    /// <summary>An order (a row of VENTASPEDIDOS).</summary>
    public class Venta
    {
        public double Id { get; set; }
        public string Observaciones { get; set; }
        /// <summary>Below zero while the order is open; its number once closed.</summary>
        public decimal Numero { get; set; }
    }
}
