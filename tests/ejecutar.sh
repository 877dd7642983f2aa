#!/bin/bash
# Corre las pruebas con la consola de xunit bajo Mono y cierra con "N passed, N failed".
cd "$(dirname "$0")"
# Bajo Mono xunit no abre dominios de aplicacion: el App.config de las pruebas (la URL del
# servicio) va como configuracion de una copia de la consola.
mkdir -p bin/consola; cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/* bin/consola/
cp App.config bin/consola/xunit.console.exe.config
mono bin/consola/xunit.console.exe bin/Subastas.Tests.dll -parallel none -appdomains denied "$@" | tee /tmp/subastas-pruebas.log
RC=${PIPESTATUS[0]}
LINEA=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" /tmp/subastas-pruebas.log | tail -1)
TOTAL=$(echo "$LINEA" | sed -E 's/.*Total: ([0-9]+).*/\1/'); FALLOS=$(echo "$LINEA" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
ERRORES=$(echo "$LINEA" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); OMITIDAS=$(echo "$LINEA" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -z "$LINEA" ] && { echo "0 passed, 1 failed"; exit 1; }
echo "$((TOTAL - FALLOS - OMITIDAS)) passed, $((FALLOS + ERRORES)) failed"
exit $RC
