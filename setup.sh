#!/bin/sh
# Bringt auf diesem Rechner hoch, was mdc zum Laufen braucht (als root, mit einem X-Display in DISPLAY):
# die /etc/hosts-Einträge, den Stand-in für www.vendor.example (nginx), MariaDB mit der Lizenzdatenbank,
# und baut das Programm.
set -e
cd "$(dirname "$0")"

for host in www.google.de www.vendor.example; do
    grep -q " $host\$" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done

zertifikat=/usr/local/share/ca-certificates/www.vendor.example.crt
if [ ! -f $zertifikat ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=www.vendor.example \
        -addext subjectAltName=DNS:www.vendor.example \
        -keyout /etc/ssl/private/www.vendor.example.key -out $zertifikat
    update-ca-certificates
fi
cp stubs/vendor.example.conf /etc/nginx/conf.d/
if pgrep -x nginx > /dev/null; then nginx -s reload; else service nginx start; fi

service mariadb start

dotnet build src
programm=src/bin/Debug/net48
tabelle=$(MONO_PATH=$programm csharp -r:$programm/mdc.exe -e 'print(typeof(mdc.MainWindow).GetMethod("pup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(new mdc.MainWindow(), new object[] { "nfa`mkxfo|co" }));')
sed "s/LIZENZTABELLE/$tabelle/" src/schema.sql | mysql --default-character-set=utf8mb4
