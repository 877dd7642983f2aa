-- Base de datos de las subastas (PostgreSQL, detras del sustituto de SQL Server de stubs/).
-- Tablas con las columnas que leen y escriben las clases de SubastasWs.TClassBase, primeras
-- filas y los procedimientos almacenados que llaman TPuja, TSubasta, TUsuario y TTotalComentario
-- (cada parametro de salida es un INOUT con el mismo nombre que el parametro del llamador).

CREATE TABLE usuario (
    idusuario serial PRIMARY KEY,
    nickname varchar(100) NOT NULL UNIQUE,
    password varchar(100) NOT NULL,
    nombre varchar(200), direccion varchar(200), poblacion varchar(200), pais varchar(100),
    codigopostal varchar(10), provincia varchar(100), email varchar(100), telefonomovil varchar(10),
    tarjetacredito varchar(50), caducidadtarjetacredito varchar(10), fechaingreso timestamp);

CREATE TABLE categoria (idcategoria serial PRIMARY KEY, nombre varchar(200) NOT NULL);
CREATE TABLE estado (idestado serial PRIMARY KEY, nombre varchar(200) NOT NULL);
CREATE TABLE tipocomentario (idtipocomentario serial PRIMARY KEY, nombre varchar(200) NOT NULL);

CREATE TABLE articulo (
    idarticulo serial PRIMARY KEY,
    nombre varchar(200), descripcion varchar(500), imagen varchar(200),
    idcategoria int REFERENCES categoria);

CREATE TABLE subasta (
    idsubasta serial PRIMARY KEY,
    idarticulo int REFERENCES articulo, idvendedor int REFERENCES usuario, idcomprador int,
    idestado int REFERENCES estado, fechainicio timestamp, fechafin timestamp,
    precioactual numeric(19,4), precioinicial numeric(19,4), preciocompraahora numeric(19,4),
    numeropujas int NOT NULL DEFAULT 0);

CREATE TABLE puja (
    idpuja serial PRIMARY KEY,
    idsubasta int REFERENCES subasta, preciopuja numeric(19,4), fechapuja timestamp,
    idcomprador int REFERENCES usuario, idusuario int);

-- idcomentariovendedor: valoracion que recibe el vendedor; idcomentariocomprador: la que recibe
-- el comprador (0 = todavia ninguna).
CREATE TABLE comentario (
    idcomentario serial PRIMARY KEY,
    idsubasta int REFERENCES subasta,
    idcomentariocomprador int NOT NULL DEFAULT 0, idcomentariovendedor int NOT NULL DEFAULT 0);

INSERT INTO estado (idestado, nombre) VALUES (1, 'Creada'), (2, 'Activa'), (3, 'Finalizada');
INSERT INTO tipocomentario (idtipocomentario, nombre) VALUES (1, 'Positivo'), (2, 'Neutro'), (3, 'Negativo');
INSERT INTO categoria (nombre) VALUES ('Coleccionismo'), ('Electronica'), ('Libros'), ('Deportes'), ('Hogar');

-- Puja sobre una subasta activa que supera su precio actual: > 0 (la puja) o 0 si se rechaza.
CREATE FUNCTION realizarpuja(p_idsubasta int, p_idcomprador int, p_preciopuja numeric, INOUT intcode int)
AS $$
BEGIN
    UPDATE subasta SET precioactual = p_preciopuja, numeropujas = numeropujas + 1, idcomprador = p_idcomprador
     WHERE idsubasta = p_idsubasta AND idestado = 2 AND fechafin >= localtimestamp AND p_preciopuja > precioactual;
    IF NOT FOUND THEN
        intcode := 0;
        RETURN;
    END IF;
    INSERT INTO puja (idsubasta, preciopuja, fechapuja, idcomprador)
    VALUES (p_idsubasta, p_preciopuja, localtimestamp, p_idcomprador) RETURNING idpuja INTO intcode;
END $$ LANGUAGE plpgsql;

-- Comprar ahora: la subasta activa con precio de compra pasa al comprador y finaliza.
CREATE FUNCTION comprarahora(p_idsubasta int, p_idcomprador int, INOUT intcode int)
AS $$
BEGIN
    UPDATE subasta SET idcomprador = p_idcomprador, precioactual = preciocompraahora, idestado = 3
     WHERE idsubasta = p_idsubasta AND idestado = 2 AND preciocompraahora > 0;
    intcode := CASE WHEN FOUND THEN p_idsubasta ELSE 0 END;
END $$ LANGUAGE plpgsql;

-- Valoraciones que ha recibido un usuario, como vendedor y como comprador, por tipo.
CREATE VIEW valoracionrecibida AS
    SELECT s.idvendedor AS idusuario, 'V' AS papel, c.idcomentariovendedor AS idtipo
      FROM comentario c JOIN subasta s ON s.idsubasta = c.idsubasta WHERE c.idcomentariovendedor > 0
    UNION ALL
    SELECT s.idcomprador, 'C', c.idcomentariocomprador
      FROM comentario c JOIN subasta s ON s.idsubasta = c.idsubasta WHERE c.idcomentariocomprador > 0;

CREATE FUNCTION consultarcomentarios(p_idusuario int, INOUT totalpositivos int, INOUT totalneutros int, INOUT totalnegativos int)
AS $$
    SELECT count(*) FILTER (WHERE idtipo = 1)::int, count(*) FILTER (WHERE idtipo = 2)::int,
           count(*) FILTER (WHERE idtipo = 3)::int
      FROM valoracionrecibida WHERE idusuario = p_idusuario;
$$ LANGUAGE sql;

-- Porcentaje de valoraciones positivas recibidas como vendedor y como comprador (0 sin ninguna).
CREATE FUNCTION calcularporcentaje(p_idusuario int, INOUT intporcentaje int, INOUT intporcentajecomprador int)
AS $$
    SELECT coalesce((100 * count(*) FILTER (WHERE papel = 'V' AND idtipo = 1)
                     / nullif(count(*) FILTER (WHERE papel = 'V'), 0))::int, 0),
           coalesce((100 * count(*) FILTER (WHERE papel = 'C' AND idtipo = 1)
                     / nullif(count(*) FILTER (WHERE papel = 'C'), 0))::int, 0)
      FROM valoracionrecibida WHERE idusuario = p_idusuario;
$$ LANGUAGE sql;
