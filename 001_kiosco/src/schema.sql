-- The catalogue's databases. Run from C:\ (in the Windows-PC stand-in, "/"), with the three
-- folders in place:  sqlite3 :memory: < schema.sql
-- Codes and brand ids are TEXT, quantities and prices REAL, ids INTEGER.

-- Main database, c:\EvveliaRepuestos\saasroncal.sqlite: the articles and their brands.
ATTACH DATABASE 'EvveliaRepuestos/saasroncal.sqlite' AS catalogo;
CREATE TABLE IF NOT EXISTS catalogo.ARTICULOS (
    ID INTEGER PRIMARY KEY,
    CODIGOPARTICULAR TEXT,
    NOMBRE TEXT,
    MARCAID TEXT,
    PRECIO REAL
);
CREATE TABLE IF NOT EXISTS catalogo.MARCAS (
    CODIGOMARCA TEXT PRIMARY KEY,
    DESCRIPCION TEXT
);

-- Orders, C:\EvveliaEnvios\EvveliaRepuestos.sqlite. enuso: NULL open, 0 closed, 9 sent;
-- Numero below zero until the order is closed. ARTICULOID is the article's CODIGOPARTICULAR.
ATTACH DATABASE 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS pedidos;
CREATE TABLE IF NOT EXISTS pedidos.VENTASPEDIDOS (
    ID INTEGER PRIMARY KEY,
    FECHACOMPROBANTE TEXT,
    ENUSO INTEGER,
    OBSERVACIONES TEXT,
    NUMERO REAL
);
CREATE TABLE IF NOT EXISTS pedidos.VENTASPEDIDOSRENGLONES (
    ID INTEGER PRIMARY KEY,
    VENTAID INTEGER,
    ARTICULOID TEXT,
    NOMBRE TEXT,
    CANTIDAD REAL,
    PRECIO REAL
);

-- The company and the brands' discounts and profitability, c:\EvveliaPedidosv2\EvveliaRepuestos.sqlite
-- (BaseDeDatos.GetDTLite2). MPP 1 sends orders to Gral Pico, else to M.D.P.
ATTACH DATABASE 'EvveliaPedidosv2/EvveliaRepuestos.sqlite' AS empresa;
CREATE TABLE IF NOT EXISTS empresa.EMPRESAS (
    DTO1 REAL,
    DTO2 REAL,
    IVA REAL,
    RAZONSOCIAL TEXT,
    FANTASIA TEXT,
    CUIT TEXT,
    MPP INTEGER
);
INSERT INTO empresa.EMPRESAS (DTO1, DTO2, IVA, RAZONSOCIAL, FANTASIA, CUIT, MPP)
    SELECT 0, 0, 21, '', '', '', 1 WHERE NOT EXISTS (SELECT 1 FROM empresa.EMPRESAS);
CREATE TABLE IF NOT EXISTS empresa.MARCASDESCUENTOS (
    MARCAS TEXT PRIMARY KEY,
    DESCUENTO REAL
);
CREATE TABLE IF NOT EXISTS empresa.MARCASRENTABILIDAD (
    MARCAS TEXT PRIMARY KEY,
    RENTABILIDAD REAL
);
