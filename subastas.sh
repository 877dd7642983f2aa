#!/bin/bash
# Subastas: compila, arranca y prueba todo en esta maquina (solo 127.0.0.1).
#   ./subastas.sh start   base de datos, sustituto de SQL Server, back end (ASMX y WCF) y sitios A y B
#   ./subastas.sh test    compila, arranca lo anterior y pasa las pruebas
#   ./subastas.sh stop    para lo arrancado
set -e
RAIZ="$(cd "$(dirname "$0")" && pwd)"
RUN=/tmp/subastas          # datos, imagenes (PathImagenes de los Web.config) y registros
PG_PUERTO=55432; TDS_PUERTO=14330; WCF_PUERTO=8090
declare -A WEB=([backend]=8081 [sitioA]=8082 [sitioB]=8083)
declare -A DIR=([backend]=SubastasWs [sitioA]=SitioA [sitioB]=SitioB)
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

compilar() {
    for p in SubastasWs/SubastasWs.csproj SubastasWs/Host/SubastasHost.csproj \
             SitioA/SitioA.csproj SitioB/SitioB.csproj stubs/SqlServerTds/SqlServerTds.csproj; do
        dotnet build -nologo -v q "$RAIZ/$p"
    done
}

esperar() {  # esperar PUERTO NOMBRE
    for _ in $(seq 1 120); do (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done
    echo "$2 no arranca en el puerto $1 (registros en $RUN)"; exit 1
}

como_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

parar() {
    for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true; rm -f "$f"; done
    [ -f "$RUN/nginx.conf" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    PGBIN=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
    [ -d "$RUN/pg" ] && como_postgres "$PGBIN/pg_ctl" -D "$RUN/pg" -m fast stop >/dev/null 2>&1 || true
    sleep 1
}

arrancar() {
    parar
    rm -rf "$RUN/imagenes"; mkdir -p "$RUN/imagenes"; chmod 777 "$RUN" "$RUN/imagenes"
    # Base de datos: un cluster de PostgreSQL propio en 127.0.0.1, nuevo en cada arranque.
    PGBIN=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
    rm -rf "$RUN/pg"; mkdir -p "$RUN/pg"; [ "$(id -u)" = 0 ] && chown postgres "$RUN/pg"
    como_postgres "$PGBIN/initdb" -D "$RUN/pg" -U subastas -A trust -E UTF8 >"$RUN/initdb.log"
    como_postgres "$PGBIN/pg_ctl" -D "$RUN/pg" -l "$RUN/pg/postgres.log" -w \
        -o "-c listen_addresses=127.0.0.1 -p $PG_PUERTO -k $RUN/pg" start >/dev/null
    "$PGBIN/psql" -q -h 127.0.0.1 -p $PG_PUERTO -U subastas -d postgres -c "CREATE DATABASE subastas"
    "$PGBIN/psql" -q -h 127.0.0.1 -p $PG_PUERTO -U subastas -d subastas -v ON_ERROR_STOP=1 \
        -f "$RAIZ/SubastasWs/db/subastas.sql"
    # Sustituto de SQL Server (stubs/): TDS en 127.0.0.1 hacia PostgreSQL.
    TDS_PUERTO=$TDS_PUERTO PG_CONEXION="Host=127.0.0.1;Port=$PG_PUERTO;Username=subastas;Database=subastas" \
        nohup dotnet "$RAIZ/stubs/SqlServerTds/bin/SqlServerTds.dll" >"$RUN/tds.log" 2>&1 &
    echo $! > "$RUN/tds.pid"; esperar $TDS_PUERTO "El sustituto de SQL Server"
    # Back end ASMX y sitios: fastcgi-mono-server4 detras de nginx.
    {   echo "user $(id -un); worker_processes 1; pid $RUN/nginx.pid; error_log $RUN/nginx.log;"
        echo "events { worker_connections 64; }"
        echo "http { access_log off; client_max_body_size 20m; include /etc/nginx/mime.types;"
        echo "  client_body_temp_path $RUN/nginx-body; fastcgi_temp_path $RUN/nginx-fastcgi;"
        for w in backend sitioA sitioB; do
            echo "  server { listen 127.0.0.1:${WEB[$w]}; root $RAIZ/${DIR[$w]};"
            echo "    location /imagenes/ { alias $RUN/imagenes/; }"
            echo "    location / { include /etc/nginx/fastcgi_params; fastcgi_pass 127.0.0.1:$((${WEB[$w]} + 1000));"
            echo "      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO \"\"; } }"
        done
        echo "}"; } > "$RUN/nginx.conf"
    for w in backend sitioA sitioB; do
        nohup fastcgi-mono-server4 --applications=/:"$RAIZ/${DIR[$w]}" \
            --socket=tcp:127.0.0.1:$((${WEB[$w]} + 1000)) >"$RUN/$w.log" 2>&1 &
        echo $! > "$RUN/$w.pid"
    done
    nginx -c "$RUN/nginx.conf"
    # Cara WCF del back end (net.tcp) para el sitio B.
    nohup mono "$RAIZ/SubastasWs/Host/bin/SubastasHost.exe" >"$RUN/wcf.log" 2>&1 &
    echo $! > "$RUN/wcf.pid"; esperar $WCF_PUERTO "El servidor WCF"
    for w in backend sitioA sitioB; do esperar $((${WEB[$w]} + 1000)) "$w"; done
    echo "Back end (ASMX): http://127.0.0.1:8081/Service1.asmx"
    echo "Back end (WCF):  net.tcp://127.0.0.1:$WCF_PUERTO/Service1"
    echo "Sitio A:         http://127.0.0.1:8082/Subastas.aspx"
    echo "Sitio B:         http://127.0.0.1:8083/Subastas.aspx"
}

case "$1" in
    build) compilar ;;
    start) compilar; arrancar ;;
    stop) parar ;;
    test) compilar; dotnet build -nologo -v q "$RAIZ/tests/Subastas.Tests.csproj"; arrancar
          set +e; "$RAIZ/tests/ejecutar.sh"; RC=$?; parar; exit $RC ;;
    *) echo "uso: $0 build|start|stop|test"; exit 2 ;;
esac
